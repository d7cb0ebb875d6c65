// Stand-in for the Infragistics grid: the appearance settings and enums that uctNotes1 names.
// The grid stand-in draws with the colours, the image and FontData.Bold; the rest is stored only.
using System.Drawing;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { False, True }
    public enum UIElementBorderStyle { Solid, Dotted, InsetSoft }
    public enum GradientStyle { None, Horizontal, Vertical }
    public enum GradientAlignment { Element }
    public enum Alpha { Transparent }
    public enum BackHatchStyle { None }
    public enum TextTrimming { EllipsisCharacter }
    public enum HAlign { Left }
    public enum VAlign { Top }
    public enum HeaderStyle { WindowsXPCommand, XPThemed }

    public class FontData
    {
        public DefaultableBoolean Bold { get; set; }
    }

    public class Appearance
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color BorderColor3DBase { get; set; }
        public Color ForeColor { get; set; }
        public Alpha BackColorAlpha { get; set; }
        public Alpha BorderAlpha { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public BackHatchStyle BackHatchStyle { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public HAlign TextHAlign { get; set; }
        public VAlign ImageVAlign { get; set; }
        public Image Image { get; set; }
        public FontData FontData { get; } = new FontData();
    }
}

namespace Infragistics.Shared
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Read-only list of grid parts; the grid itself adds and removes them.
    /// </summary>
    public class SubObjectsCollectionBase<T> : IEnumerable<T>
    {
        internal readonly List<T> Items = new List<T>();

        public int Count
        {
            get { return Items.Count; }
        }

        public T this[int index]
        {
            get { return Items[index]; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }
}
