using System.Collections.Generic;

namespace NetServer
{
    interface IRequestModule
    {
        WebResquestType RequestType { get; }

        string RequestURL { get; }

        Dictionary<string, string> Parameter { get; set; }
    }
}
