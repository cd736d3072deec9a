/*
 * Inspector-editable data for one present type; Rareness, which defaults to 1, sets how many stars
 * ShowPresentPopup lights.
 */
using System;
using UnityEngine;

[Serializable]
public class PresentClass
{
    public string PresentName;

    public Sprite PresentImage;

    public Texture PresentRawImage;

    public GameObject PresentGo;

    public PresentHandler.PresentIds PresentId;

    public string[] PresentDescriptions;

    public int Rareness = 1;
}
