namespace Garranix.Tools
{
    public static class TORLADORToolsInner
    {
        /// <summary>
        /// Configures the computer: raises the sizes of the event logs.
        /// </summary>
        public static void ConfigureComputer(bool full)
        {
            Tools.IncreaseEventLogMemory();
        }
    }
}
