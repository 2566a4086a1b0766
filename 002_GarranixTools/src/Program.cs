/*
 * Runs SQL Server setup steps and then computer configuration, logging any exception from either
 * stage.
 */
using System;
using Garranix.InstallScript.Export;
using Garranix.Classes;
using System.Data.SqlClient;

namespace Garranix.Tools
{
	public static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			using (TORLADORLog _log = TORLADORLog.InitLog(true, null, ""))
			{
                try
				{
				    // The steps take the connection by reference, so each step sees whatever
				    // connection an earlier step assigns.
				    SqlConnection _sqlConnection = null;
				    Steps.ConnectToSQLServer(ref _sqlConnection);
					Steps.UpdateSQLSecurity(ref _sqlConnection);
					Steps.ConfigSQLServer(ref _sqlConnection);
                    Steps.SetFireWallRules(ref _sqlConnection);
				}
				catch (Exception Ex)
				{
                    TheLog.WriteLine(Ex.ToString());
				}
				
				// This is a separate try, so computer configuration still runs when a SQL step
				// throws.
				try
				{
					TORLADORToolsInner.ConfigureComputer(false);
				}
				catch (Exception Ex)
				{
                    TheLog.WriteLine(Ex.ToString());
				}
			}
		}
	}
}
