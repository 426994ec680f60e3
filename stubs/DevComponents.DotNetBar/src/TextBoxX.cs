// Stand-in for DevComponents DotNetBar's TextBoxX (the package is not served): a plain WinForms
// TextBox with the one member 004's designer code sets, Border.Class.
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// 文本框：TextBox加边框样式(Border.Class)
    /// </summary>
    public class TextBoxX : TextBox
    {
        public TextBoxX()
        {
            this.Border = new ElementStyle(this);
        }

        /// <summary>
        /// 边框样式
        /// </summary>
        public ElementStyle Border { get; private set; }
    }
}
