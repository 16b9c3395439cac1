using System.Drawing;

namespace BelviLix.Plugins.Products.AutoCAD
{
    /// <summary>
    /// Definition of one command button in the plug-in's ribbon panel
    /// </summary>
    public class RibbonCommandData
    {
        /// <param name="command_">Command-line name of the command</param>
        /// <param name="label_">Button text</param>
        /// <param name="tooltip_">Tooltip text</param>
        /// <param name="description_">Button description</param>
        /// <param name="image32_">32 px image</param>
        /// <param name="image16_">16 px image</param>
        /// <param name="background_">Image of the expanded tooltip</param>
        public RibbonCommandData(string command_, string label_, string tooltip_, string description_,
            Bitmap image32_, Bitmap image16_, Bitmap background_)
        {
            Command = command_;
            Label = label_;
            Tooltip = tooltip_;
            Description = description_;
            Image32 = image32_;
            Image16 = image16_;
            Background = background_;
        }

        public string Command { get; private set; }
        public string Label { get; private set; }
        public string Tooltip { get; private set; }
        public string Description { get; private set; }
        public Bitmap Image32 { get; private set; }
        public Bitmap Image16 { get; private set; }
        public Bitmap Background { get; private set; }
    }
}
