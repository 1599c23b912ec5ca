using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
public static class MSGR // сокращённое пространство имени для записи компонента, отображающего сообщения в HUD
{
    static public bool firstTimeInit = true;
    static public bool ShowFlag = true;
    /// <summary>
    /// A fixed-length ring of lines once Init has run. Each message appends one line and drops the
    /// oldest.
    /// </summary>
    static public List<string> messStrs;

    static public void ShowMsgBox() // показ окна сообщений
    {
        ShowFlag = true;
    }
    static public void HideMsgBox() // скрытие окна сообщений
    {
        ShowFlag = false;
    }
    /// <summary>
    /// Calling Init again replaces the buffer and discards the existing messages.
    /// </summary>
    static public void Init(int count, string initstring = "") // инициализация строк сообщения, count - количество строк, initstring - начальное значение каждой строки
    {
    
        messStrs = new List<string>();
        for (int i = 0; i < count; i++)
        {
            messStrs.Add(initstring);
        }
    }
    static public void Message(string message) // добавление очередного сообщения
    {
        if (messStrs == null)
        {
            messStrs = new List<string>();
        }
        messStrs.Add(message);
        // The list length stays constant only if it already holds lines, which Awake ensures
        // through Init.
        messStrs.RemoveAt(0);
    }
}
public class Messenger : MonoBehaviour
{
    public static Messenger instance = null; // статическая ссылка на компонент, необходима для отслеживания ошибок при заходе в игру через какую-нибудь конечную сцену

    [System.Serializable]
    public class ChangeLocalShowFlagEvent : UnityEvent<Messenger>
    {

    }

    public GUIStyle messStyle; // GUIStyle для задания характеристик шрифта
    protected bool localShowFlag = false;
    public bool GetlocalShowFlag() // получение флага
    {
        return localShowFlag;
    }

    [SerializeField]
    public ChangeLocalShowFlagEvent OnChangeLocalShowFlag;

	/// <summary>
	/// Screen size is read when the component is constructed.
	/// </summary>
	public Rect Area = new Rect(0, 0, Screen.width, Screen.height/2); // задаёт область в окне где отображать сообщения
	public string initString = "."; // начальное значение строки
	public int strsCount = 10; // количество строк


	/// <summary>
	/// Only the first instance survives across scenes. The buffer is initialized once per program
	/// run.
	/// </summary>
	private void Awake() // вызывается до Start
	{
        // проверка, есть ли уже ссылка
        if (instance == null)
        {
            // сохранение ссылки, при переходе на другую сцену
            instance = this;
            DontDestroyOnLoad(this.gameObject); // объект и компоненты на нём, не будут уничтожены
            
            if (MSGR.firstTimeInit) // если это первый раз создания объекта - был первый запуск программы
            {
                MSGR.firstTimeInit = false;

                MSGR.Init(strsCount, initString); // инициализация буфера сообщений
            }
        }
        else // если мы переходим сюда по уже загруженной сцене
        {
            // The duplicate is destroyed before its OnEnable subscription can matter.
            Destroy(this.gameObject); //просто уничтожает этот объект
        }
    }

    private void OnEnable()
    {
        Application.logMessageReceived += OnException; // ошибка от системы - если это исключение то добавить в лог
    }

    private void OnDisable()
    {
        Application.logMessageReceived -= OnException; //отписаться от получения сообщения
    }

    void OnDestroy()
    {

    }

    private void OnException(string logString, string stackTrace, LogType type)
    {
        // Only exceptions reach the buffer. Ordinary logs, warnings and errors are ignored.
        if (type == LogType.Exception)
        {
            MSGR.Message(logString);
        }
    }

	void Start () // вызывается после OnEnable
	{
    }

    private void OnGUI() // вызывается для отображения и обработки GUI элементов и событий, начинает работать после OnStart
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Reads the first strsCount lines, so strsCount must not exceed the buffer length.
    /// </summary>
    string ResultString()
    {
        string resStr = string.Empty;
        for (int i=0; i < strsCount; i++)
        {
            resStr = resStr + MSGR.messStrs[i] + "\n";
        }
        return resStr;
    }
}
