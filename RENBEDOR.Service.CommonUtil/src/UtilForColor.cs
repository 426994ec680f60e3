/*
 * Turns a color description into a System.Drawing.Color: empty gives SteelBlue, text with an ASCII
 * or full-width comma is read as red, green, blue integers, text with '#' as an HTML color, and
 * anything else as a known color name.
 */
using System;
using System.Drawing;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForColor
    {
        #region GetColor
        public static System.Drawing.Color GetColor(string colorStr)
        {
            //黄色   255,255,0   khaki yellow gold orange
            // #FF6347

            if (string.IsNullOrEmpty(colorStr)) return Color.SteelBlue;

            colorStr = colorStr.Replace("\r", "");
            colorStr = colorStr.Replace("\n", "");

            if(colorStr.Contains(",") || colorStr.Contains("，"))
            {
                colorStr = colorStr.Replace("，", ",");
                var lst = UtilForList.ToList<int>(colorStr, ",", true);
                // For "10，20，30" the full-width commas become ASCII ones and the result is
                // FromArgb(10, 20, 30); values after the third are not used.
                return Color.FromArgb(lst[0], lst[1], lst[2]);
            }
            else if (colorStr.Contains("#"))
            {
                return ColorTranslator.FromHtml(colorStr);
            }
            else return Color.FromName(colorStr);
        }
        #endregion
    }
}
