/// <summary>
/// Holds names and objective texts for eight missions as string constants, named missionNName and
/// missionNobjM with three objectives per mission. Most of the strings are Russian. Because they
/// are const, each value is copied into calling code at compile time, so changing one needs every
/// assembly that uses it to be rebuilt.
/// </summary>
public static class Constants
{

    public const string mission1Name = "Heater street";
    public const string mission2Name = "Родное гетто";
    public const string mission3Name = "Скейт парк";
    public const string mission4Name = "Внутри муравейника";
    public const string mission5Name = "Закусочная";
    public const string mission6Name = "Все как один";
    public const string mission7Name = "Грин (или Миллениум) Парк";
    public const string mission8Name = "Большой дом Гуддини";

    /// <summary>
    /// The first objective text is identical for all eight missions; the second and third differ
    /// and mostly carry kill counts or life-loss percentages.
    /// </summary>
    public const string mission1obj1 = "Пройти уровень";
    public const string mission1obj2 = "Убить 4 из укрытия";
    public const string mission1obj3 = "Убить 8 бандитов";

    public const string mission2obj1 = "Пройти уровень";
    public const string mission2obj2 = "Взорвать 2 противников";
    public const string mission2obj3 = "Сделать 4 хэдшота";

    public const string mission3obj1 = "Пройти уровень";
    public const string mission3obj2 = "Убить 4 с помощью гранат";
    public const string mission3obj3 = "Убить 12 из укрытия";

    public const string mission4obj1 = "Пройти уровень";
    public const string mission4obj2 = "Закончить уровень потеряв более 80% жизней";
    public const string mission4obj3 = "Сделать 8 хэдшотов";

    public const string mission5obj1 = "Пройти уровень";
    public const string mission5obj2 = "Убить 15 с помощью пистолета";
    public const string mission5obj3 = "Взорвать 6 противников";

    public const string mission6obj1 = "Пройти уровень";
    public const string mission6obj2 = "Убить одним взрывом гранаты 4 противников";
    public const string mission6obj3 = "Убить 20 с помощью автомата";

    public const string mission7obj1 = "Пройти уровень";
    public const string mission7obj2 = "Сделать 15 хэдшотов";
    public const string mission7obj3 = "Пройти уровень не потеряв более 20% жизней";

    public const string mission8obj1 = "Пройти уровень";
    public const string mission8obj2 = "Убить 20 из укрытия";
    public const string mission8obj3 = "Убить босса";
}
