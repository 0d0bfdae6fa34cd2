// Stand-in for launching the app on an Android phone: runs pelriTia.MobileApp.App on the console phone.
// dotnet run --project stubs/PhoneHost -- --api http://127.0.0.1:5080/
namespace PhoneHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return PhoneConsoleApp.Run(args, () => new pelriTia.MobileApp.App());
        }
    }
}
