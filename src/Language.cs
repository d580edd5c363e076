/*
 * The languages the texts come in, stored by index in PlayerData.lang; NotSet (-1) asks
 * PlayerController.SetLanguage to detect the device language.
 */
public enum Language
{
    NotSet = -1,
    English,
    German,
    Spanish,
    French,
    Italian,
    PortugueseBrazil
}
