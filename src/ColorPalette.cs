/*
 * The colors that dialogue sequences name by word ("black", "gray", "sepia"...) or by hex
 * ("RRGGBB" or "RRGGBBAA", with or without '#').
 */
using UnityEngine;

public static class ColorPalette
{
    public static Color GetColor(string name)
    {
        switch ((name ?? string.Empty).Trim().ToLowerInvariant())
        {
            case "black": return Color.black;
            case "white": return Color.white;
            case "gray":
            case "grey": return Color.gray;
            case "red": return Color.red;
            case "green": return Color.green;
            case "blue": return Color.blue;
            case "yellow": return Color.yellow;
            case "cyan": return Color.cyan;
            case "magenta": return Color.magenta;
            case "clear": return Color.clear;
            case "sepia": return new Color(0.44f, 0.26f, 0.08f, 1f);
        }
        string hex = name.Trim().TrimStart('#');
        return MMTools.HexToColorRGBA(hex.Length == 6 ? hex + "FF" : hex);
    }
}
