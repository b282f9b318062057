// Entry point of the server stand-ins used by this project's tests and local runs (not real servers):
// one sub-command per stand-in.
namespace Servers
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "sqlserver": return SqlServer.TdsServer.Run(args);
                case "industry": return IndustryServer.Run(args);
                case "modbus": return ModbusSlave.Run(args);
                case "basecode": return BaseCodeServer.Run(args);
                default:
                    Console.Error.WriteLine("usage: Servers sqlserver|industry|modbus|basecode [--port N] [--data DIR] [--schema FILE]");
                    return 2;
            }
        }
    }
}
