// Stand-in for the HandyControl WPF control library (not served): maps its XAML namespace to the controls below.
using System.Windows.Markup;

[assembly: XmlnsDefinition("https://handyorg.github.io/handycontrol", "HandyControl.Controls")]
