/*
 * Holds an icon, a title and headed text sections with link fields, stored as an asset.
 */
using UnityEngine;

public class Readme : ScriptableObject
{
    public Texture2D icon;
    public string title;

    [System.Serializable]
    public class Section
    {
        public string heading, text, linkText, url;
    }
    public Section[] sections;
    public bool loadedLayout;
}
