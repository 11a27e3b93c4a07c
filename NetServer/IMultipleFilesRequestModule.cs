/*
 * Contract for multipart uploads of several files; File maps form field names to paths.
 */
using System.Collections.Generic;

namespace NetServer
{
    interface IMultipleFilesRequestModule : IRequestModule
    {
        Dictionary<string, string> File { get; set; }
    }
}
