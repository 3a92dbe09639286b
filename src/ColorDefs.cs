/*
 * Holds shared static color tables and HP bounds; nothing here is per instance, so every member is
 * read through the class.
 */
using UnityEngine;

public class ColorDefs : MonoBehaviour {

    /// <summary>
    /// Eleven entries, indexed 0 to 10, going from a light tan to a dark brown; indexes 9 and 10
    /// are identical, so any HP from 0 to HP_MAX has a color. Components are 0–255 values divided
    /// by 255, e.g. 250/255 ≈ 0.98.
    /// </summary>
    public static Color[] BrickColors = new Color[]
    {                                   
        new Color(250.0f/255.0f,150.0f/255.0f,110.0f/255.0f,1.0f), //0
        new Color(220.0f/255.0f,147.0f/255.0f,105.0f/255.0f,1.0f), //1
        new Color(190.0f/255.0f,140.0f/255.0f,100.0f/255.0f,1.0f), //2
        new Color(160.0f/255.0f,130.0f/255.0f,95.0f /255.0f,1.0f), //3
        new Color(150.0f/255.0f,120.0f/255.0f, 90.0f/255.0f,1.0f), //4
        new Color(130.0f/255.0f,110.0f/255.0f,85.0f /255.0f,1.0f), //5
        new Color(110.0f/255.0f,100.0f/255.0f,80.0f /255.0f,1.0f), //6
        new Color(100.0f/255.0f, 90.0f/255.0f,75.0f /255.0f,1.0f), //7
        new Color(90.0f /255.0f, 80.0f/255.0f,70.0f /255.0f,1.0f), //8
        new Color(85.0f /255.0f, 70.0f/255.0f, 65.0f/255.0f,1.0f), //9
        new Color(85.0f /255.0f, 70.0f/255.0f, 65.0f/255.0f,1.0f), //10
    };                                          //end hp

    /// <summary>
    /// Ten entries; the trailing labels count from 1, but indexing is zero-based, so the entry
    /// labelled 1 is at index 0.
    /// </summary>
    public static Color[] ComboColors = new Color[]
    {
        new Color(  0/255.0f,255/255.0f,140/255.0f,1.0f), //1
        new Color(  0/255.0f,255/255.0f,255/255.0f,1.0f), //2
        new Color(120/255.0f,150/255.0f,255/255.0f,1.0f), //3
        new Color(200/255.0f,130/255.0f,255/255.0f,1.0f), //4
        new Color(255/255.0f,110/255.0f,220/255.0f,1.0f), //5
        new Color(255/255.0f,115/255.0f,115/255.0f,1.0f), //6
        new Color(255/255.0f,210/255.0f,250/255.0f,1.0f), //7
        new Color(250/255.0f,255/255.0f,120/255.0f,1.0f), //8
        new Color(170/255.0f,255/255.0f,100/255.0f,1.0f), //9
        new Color( 70/255.0f,250/255.0f, 90/255.0f,1.0f)  //null
    };                                          //%of the combo counter

    /// <summary>
    /// Eleven grays from white at index 0 to black at index 10, the same length as BrickColors.
    /// </summary>
    public static Color[] lifeColor = new Color[11] 
    {   new Color(1.00f,1.00f,1.00f,1.00f),
        new Color(0.75f,0.75f,0.75f,1.00f),
        new Color(0.50f,0.50f,0.50f,1.00f),
        new Color(0.40f,0.40f,0.40f,1.00f),
        new Color(0.35f,0.35f,0.35f,1.00f),
        new Color(0.30f,0.30f,0.30f,1.00f),
        new Color(0.25f,0.25f,0.25f,1.00f),
        new Color(0.20f,0.20f,0.20f,1.00f),
        new Color(0.15f,0.15f,0.15f,1.00f),
        new Color(0.10f,0.10f,0.10f,1.00f),
        new Color(0.00f,0.00f,0.00f,1.00f)
    };
    public static Color powerupColor = new Color(53.0f/255.0f, 229.0f/255.0f, 57.0f/255.0f,1.0f);
    public static Color requiredColor = new Color(255.0f/255.0f, 255.0f/255.0f, 0.0f/255.0f, 1.0f);
    public static Color indestructibleColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);
    public static Color defaultColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

    /// <summary>
    /// HP_MAX is 10, the last index of both BrickColors and lifeColor.
    /// </summary>
    public static int HP_MAX = 10;
    public static int HP_MIN =  1;

}
