using UnityEngine;

public class ColorTool
{
    public static Color HexToRgba(string hex)
    {
        // Expects at least six hex digits with no leading '#'. Any alpha digits are ignored.
        byte br = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte bg = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte bb = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        float r = br / 255f;
        float g = bg / 255f;
        float b = bb / 255f;

        // Unity colour channels run from 0 to 1, so fully opaque is alpha 1.
        return new Color(r, g, b, 1);
    }
}
