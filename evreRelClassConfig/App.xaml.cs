using System.Windows;

namespace evreRelClassConfig
{
    public partial class App : Application
    {
    }
}
