/*
 * Entry point that ignores its arguments and makes a single PowerManager.DeviceSleep call.
 */
namespace sleep
{
    class Program
    {
        static void Main(string[] args)
        {
            GALROVIA.API.APIs.PowerManager.DeviceSleep();
        }
    }
}
