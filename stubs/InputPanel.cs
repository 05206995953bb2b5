// Stand-in for the device's soft input panel (Microsoft.WindowsCE.Forms.InputPanel). The device is
// not rebuilt here: the keyboard is the machine's own, so the panel only keeps the one member the
// program sets.
namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
        /// <summary>
        /// Whether the soft keyboard is shown.
        /// </summary>
        public bool Enabled { get; set; }
    }
}
