// Stand-in for WPFUsbView and Splash.IO.PORTS, the USB device tree that HardWareCheck walks; they
// are not served here. A device stand-in with only the called members: the tree holds one root
// hub with no ports, so no device is found.
using System.Collections.Generic;

namespace Splash.IO.PORTS
{
    public struct UsbDeviceDescriptor
    {
        public ushort idProduct;
    }

    public class UsbNodeConnectionInformation
    {
        public UsbDeviceDescriptor DeviceDescriptor;
    }
}

namespace WPFUsbView
{
    public class TreeViewUsbItem
    {
        public string Type { get; set; }
        public object Data { get; set; }
        public List<TreeViewUsbItem> Children { get; set; }

        /// <summary>
        /// The USB tree: one root with no devices under it.
        /// </summary>
        public static List<TreeViewUsbItem> AllUsbDevices
        {
            get { return new List<TreeViewUsbItem>() { new TreeViewUsbItem() { Type = "Computer", Children = new List<TreeViewUsbItem>() } }; }
        }
    }
}
