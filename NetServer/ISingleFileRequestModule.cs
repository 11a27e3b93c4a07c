/*
 * Contract for one-file uploads; UploadName is the file path's parameter key and form field name.
 */
namespace NetServer
{
    interface ISingleFileRequestModule : IRequestModule
    {
        string UploadName { get; set; }
    }
}
