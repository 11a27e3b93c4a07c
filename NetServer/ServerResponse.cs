/*
 * Outcome of a request: Content on success, an Error message otherwise.
 */
namespace NetServer
{
    public class ServerResponse
    {
        public object Content;
        public string Error;
        public string RequestURL;
        public bool IsSuccessed = false;
    }
}
