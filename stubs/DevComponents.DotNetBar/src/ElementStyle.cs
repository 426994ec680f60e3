// Stand-in for DevComponents DotNetBar's ElementStyle (the package is not served): only the style
// class name that 004 sets on a TextBoxX border ("TextBoxBorder").
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// 边框样式：有样式类名时画单线边框，没有时为默认立体边框
    /// </summary>
    public class ElementStyle
    {
        private readonly TextBox owner;
        private string styleClass;

        public ElementStyle(TextBox owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// 样式类名
        /// </summary>
        public string Class
        {
            get { return this.styleClass; }
            set
            {
                this.styleClass = value;
                this.owner.BorderStyle = string.IsNullOrEmpty(value) ? BorderStyle.Fixed3D : BorderStyle.FixedSingle;
            }
        }
    }
}
