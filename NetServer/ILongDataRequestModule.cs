/*
 * Marker interface: inherits IRequestModule and declares no members of its own.
 */
namespace NetServer
{
    interface ILongDataRequestModule : IRequestModule
    {
    }
}
