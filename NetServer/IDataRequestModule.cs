/*
 * Contract for modules whose text replies GetResponseAsync turns into a final ServerResponse.
 */
using System.Threading.Tasks;

namespace NetServer
{
    interface IDataRequestModule:IRequestModule
    {
        Task<ServerResponse> GetResponseAsync(ServerResponse response);
    }
}
