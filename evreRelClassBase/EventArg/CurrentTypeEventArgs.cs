/*
 * Carries a single DrawType value to event handlers; it is set at construction and can still be
 * changed afterwards.
 */
namespace evreRelClassBase.EventArg
{
    public class CurrentTypeEventArgs
    {
        public CurrentTypeEventArgs(DrawType ckt) 
        {
            CurrentType = ckt;
        }

        public DrawType CurrentType { get; set; }


    }

}
