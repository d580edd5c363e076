/*
 * Data asset storing two dates as raw long values.
 */
using UnityEngine;
public class DallefenSettings : ScriptableObject
{
    public long ReleaseDate;
    public long QADate;
}
