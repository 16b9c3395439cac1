// Stand-in for the WPF control of the EO web browser, a renderer that can't be had here: a plain
// control that holds the web view set in XAML and shows nothing.
using System.Windows.Controls;

namespace EO.Wpf
{
    public class WebControl : Control
    {
        public EO.WebBrowser.WebView WebView { get; set; }
    }
}
