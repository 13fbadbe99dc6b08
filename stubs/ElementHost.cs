// Stand-in for System.Windows.Forms.Integration.ElementHost (WPF interop, WindowsFormsIntegration.dll),
// which Mono does not have. It is a plain empty control with the one member ExclusionDate's designer
// code sets besides the ordinary Control properties; it hosts no WPF content.
namespace System.Windows.Forms.Integration
{
    public class ElementHost : Control
    {
        public object Child { get; set; }
    }
}
