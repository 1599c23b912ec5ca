using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System.Collections;

public static class Extensions
{
    /// <summary>
    /// Получить имя текущего игрового уровня
    /// </summary>
    /// <returns></returns>
	public static string GetLevelName()
    {
        return SceneManager.GetActiveScene().name;
    }

    /// <summary>
    /// Проверяет дистанцию между этим и отсылаемым объектом
    /// </summary>
    /// <param name="_me"></param>
    /// <param name="_go"></param>
    /// <returns></returns>
    public static float Distance(this GameObject _me, GameObject _go)
    {
        if (_go == null)
            return Mathf.Infinity;
        return (_me.transform.position - _go.transform.position).magnitude;
    }

    /// <summary>
    /// Возвращает рандомный элемент из коллекции (список,стэк,очередь)
    /// </summary>
    /// <param name="_collection"></param>
    /// <returns></returns>
    public static object RandomCollectionElement(this System.Collections.ICollection _collection)
    {
        // The upper bound is exclusive, so the index stays within 0..Count-1. An empty collection
        // gives index 0, no element, and null.
        int randomIndex = Random.Range(0, _collection.Count);
        int i = 0;
        System.Collections.IEnumerator enumerator = _collection.GetEnumerator();
        bool state = enumerator.MoveNext();
        while (state && i < randomIndex)
        {
            ++i;
            state = enumerator.MoveNext();
        }
        // Null also comes back if the enumerator ends early, as it would for an empty collection.
        return state ? enumerator.Current : null;
    }

    public static IEnumerator WaitOneFrame(this MonoBehaviour mono, System.Action _method)
    {
        // The action runs at the end of the current frame, after rendering, and only when the
        // caller starts this with StartCoroutine.
        yield return new WaitForEndOfFrame();
        _method();
    }

    /// <summary>
    /// Fire-and-forget version that starts the coroutine on mono. It stops if mono is disabled or
    /// destroyed.
    /// </summary>
    public static void WaitTimeSimple(this MonoBehaviour mono, float _time, System.Action _method, TimeType _timeType = TimeType.GameTime)
    {
        mono.StartCoroutine(mono.WaitTime(_time, _method, _timeType));
    }

    public static IEnumerator WaitTime(this MonoBehaviour mono, float _time, System.Action _method, TimeType _timeType = TimeType.GameTime)
    {
        if (_timeType == TimeType.RealTime)
            yield return new WaitForSecondsRealtime(_time);
        else
            yield return new WaitForSeconds(_time);
        _method();
    }

    /// <summary>
    /// Возвращает вектор, повернутый на указанные градусы
    /// </summary>
    /// <param name="origin"></param>
    /// <param name="_rotationAngles"></param>
    /// <returns></returns>
    public static Vector3 RotateByAngles3D(this Vector3 origin, Vector2 _rotationAngles)
    {
        // Builds two axes perpendicular to origin. When origin is parallel to up, the cross
        // product is zero and AngleAxis gets a zero axis.
        Vector3 xRotationVector = Vector3.Cross(Vector3.up, origin);
        Vector3 yRotationVector = Vector3.Cross(origin, xRotationVector);

        Quaternion rot = Quaternion.AngleAxis(_rotationAngles.x, xRotationVector) * Quaternion.AngleAxis(_rotationAngles.y, yRotationVector);

        return rot * origin;
    }

    /// <summary>
    /// Возвращает вектор, повернутый на указанные градусы
    /// </summary>
    /// <param name="origin"></param>
    /// <param name="RotationAngles"></param>
    /// <returns></returns>
    public static Vector2 RotateByAngles(this Vector2 origin, float RotationAngles)
    {
        Vector3 axis = Vector3.up;
        // Treats the 2D vector as lying on the XZ plane and rotates it about Y, so positive angles
        // turn clockwise when seen from above.
        Vector3 _origin = new Vector3(origin.x, 0, origin.y);
        Quaternion rot = Quaternion.AngleAxis(RotationAngles, axis);
        Vector3 result = rot * _origin;
        return new Vector2(result.x, result.z);
    }
    /// <summary>
    /// Переводит углы больше 180 градусов в отрицательные
    /// </summary>
    /// <param name="_v"></param>
    /// <returns></returns>
    public static Vector2 AbsVectorToNegative(this Vector2 _v)
    {
        // Maps Euler angles from 0..360 into -180..180, e.g. 350 becomes -10. Only values above
        // 180 change.
        float x = (_v.x > 180f) ? _v.x - 360f : _v.x;
        float y = (_v.y > 180f) ? _v.y - 360f : _v.y;

        return new Vector2(x, y);
    }

    /// <summary>
    /// Воспроизводит указанный трек с указанной позиции
    /// </summary>
    /// <param name="_as"></param>
    /// <param name="_clip"></param>
    /// <param name="pos"></param>
    public static void PlaySound(this AudioSource _as, AudioClip _clip, float pos = 0)
    {
        // Silent whenever sound is disabled in the saved game data, so the clip is not even
        // assigned.
        if (MainProcessLogic.instance.postBox.gameData.getSoundState())
        {
            _as.clip = _clip;
            _as.time = pos;
            _as.Play();
        }
    }

    /// <summary>
    /// Поиск в глубину среди потомков с заданным именем
    /// </summary>
    /// <param name="current"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static Transform SearchHierarchyForChild(this Transform current, string name, bool CaseSensitive = true)
    {
        // ищет в текущем объекте
        if (CaseSensitive)
        {
            if (current.name == name)
                return current;
        }
        else
        {
            if (current.name.ToLower() == name.ToLower())
                return current;
        }
        // если нету ищет у детей
        for (int i = 0; i < current.childCount; i++)
        {
            // Depth-first with the current node first. The first match in child order wins.
            Transform found = SearchHierarchyForChild(current.GetChild(i), name, CaseSensitive);
            if (found != null)
                return found;
        }
        // если нету то идет дальше
        return null;
    }


    /// <summary>
    /// Возвращает компонент объекта, добавляя его, если его нет
    /// </summary>
    public static T GetAddComponent<T>(this GameObject _go) where T : Component
    {
        T component = _go.GetComponent<T>();
        if (component == null)
            component = _go.AddComponent<T>();
        return component;
    }

    /// <summary>
    /// Задает размер ректтрансформа при любых якорях; пивот остается на месте
    /// </summary>
    public static void SetSize(this RectTransform _rt, Vector2 _size)
    {
        _rt.sizeDelta += _size - _rt.rect.size;
    }

    public static Vector2 Vector3to2(this Vector3 _v)
    {
        return new Vector2(_v.x, _v.y);
    }

    /// <summary>
    /// Ставит пивот ректтрансформа в точку относительно пивота родителя
    /// </summary>
    public static void SetPositionOfPivot(this RectTransform _rt, Vector2 _pos)
    {
        _rt.localPosition = new Vector3(_pos.x, _pos.y, _rt.localPosition.z);
    }

    // Эта функция должна вызвать сначала WaitForEndOfFrame 
    // а рантайме Unity вернет уже готовые данные об анимации
    public static IEnumerator GetCurrentClipLength(this Animator anim, System.Action<float> action)
    {
        yield return new WaitForEndOfFrame();
        // Length of layer 0's current state, read after the frame ends so that a state just
        // entered is reported.
        action(anim.GetCurrentAnimatorStateInfo(0).length);
    }
}
