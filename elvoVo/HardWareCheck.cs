/*
 * Reports whether a particular USB device is attached by walking the tree in
 * TreeViewUsbItem.AllUsbDevices. CheckWired resets a shared static flag and then starts a
 * recursive CheckUSB from the first root node. CheckUSB sets the flag when it reaches a childless
 * "Port" node whose device descriptor has product id 257. CheckWired then returns that flag.
 */
using evreRelClassBase;
using Splash.IO.PORTS;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using WPFUsbView;

namespace elvoVo
{
    public static class HardWareCheck
    {
        /// <summary>
        /// Shared across calls and threads. CheckWired resets it, and only a match inside CheckUSB
        /// sets it.
        /// </summary>
        static bool isExist = false;

        public static bool CheckWired()
        {           
            // An empty device list makes the [0] index throw ArgumentOutOfRangeException.
            List<TreeViewUsbItem> viewItemCollect = TreeViewUsbItem.AllUsbDevices;
            isExist = false;
            CheckUSB(viewItemCollect[0]);
            return isExist;
        }

        /// <summary>
        /// Leaves are nodes with null Children. Only Port leaves are inspected, and other leaves
        /// are ignored.
        /// </summary>
        private static void CheckUSB(TreeViewUsbItem node)
        {
            if (node.Children == null)
            {
                if (node.Type == "Port")
                {
                    UsbNodeConnectionInformation usbinfo = (UsbNodeConnectionInformation)node.Data;
                    // The number is compared as decimal text, so a product id of 257 matches.
                    if (usbinfo.DeviceDescriptor.idProduct.ToString() == "257")
                    {
                        isExist = true;
                        // This return only ends the current call. Sibling nodes are still visited,
                        // but nothing clears the flag once it is set.
                        return;
                    }
                    return;
                }
            }
            else
            {
                // Recurses into each child, so the depth of the USB tree sets the depth of the
                // recursion.
                foreach (TreeViewUsbItem item in node.Children)
                {
                    if(node.Children != null)
                        CheckUSB(item);
                    else if (node.Type == "Port")
                    {
                        UsbNodeConnectionInformation usbinfo = (UsbNodeConnectionInformation)node.Data;
                        if (usbinfo.DeviceDescriptor.idProduct.ToString() == "257")
                        {
                            isExist = true;
                            return;
                        }
                        return;
                    }
                    else
                       CheckUSB(node);
                }
            }
        }

    }
}
