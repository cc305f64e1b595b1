// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D, not served by any registry): the device errors IaGraph catches.
namespace Microsoft.DirectX.Direct3D
{
    public class NotAvailableException : DirectXException
    {
        public NotAvailableException(string message) : base(message)
        {
        }
    }

    public class DeviceLostException : DirectXException
    {
    }

    public class DeviceNotResetException : DirectXException
    {
    }

    public class OutOfVideoMemoryException : DirectXException
    {
    }
}
