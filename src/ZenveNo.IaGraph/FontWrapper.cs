/*
 * Keeps the System.Drawing font beside the DirectX font built from it, so CreateDxFont can build
 * the DirectX font again on the same DxDevice when it must be recreated. While the device has no
 * Device, DxFont is null and callers must check it.
 */
using System.Drawing;
using Microsoft.DirectX.Direct3D;

namespace ZenveNo.IaGraph
{
    /// <summary>
    /// Wrapper around Dx Font to allow for recreation after a LoastDevice.
    /// </summary>
    class FontWrapper
    {
        private readonly DxDevice device;
        private System.Drawing.Font font;
        private Microsoft.DirectX.Direct3D.Font dxFont;
        public FontWrapper(DxDevice device,System.Drawing.Font font)
        {
            this.device = device;
            this.font = font;
            CreateDxFont();
        }
        public Microsoft.DirectX.Direct3D.Font DxFont
        {
            get { return dxFont; }
        }

        public System.Drawing.Font Font
        {
            get { return font; }
        }
        internal void CreateDxFont()
        {
            if (device.Device != null)
                dxFont = new Microsoft.DirectX.Direct3D.Font(device.Device, font);
            else
                dxFont = null;
        }
    }
}
