/*
 * Base module contract: a WebRequestType key, a URL path, and request parameters.
 */
using System.Collections.Generic;

namespace NetServer
{
    interface IRequestModule
    {
        WebRequestType RequestType { get; }

        string RequestURL { get; }

        Dictionary<string, string> Parameter { get; set; }
    }
}
