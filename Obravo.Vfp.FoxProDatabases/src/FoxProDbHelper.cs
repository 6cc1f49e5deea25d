/*
 * Wraps a VFP connection and transaction so that each command built through CreateCommand runs as
 * plain text inside that same transaction.
 */
namespace Obravo.Vfp.FoxProDatabases
{
	using System.IO;
	using VfpClient;

	public class FoxProDbHelper
	{
		public VfpConnection Connection { get; }

		public VfpTransaction Transaction { get; }

		public FoxProDbHelper(VfpConnection connection, VfpTransaction transaction)
		{
			this.Connection = connection;
			this.Transaction = transaction;
		}

		/// <summary>
		/// Keeps only the last segment of the connection's data source path.
		/// </summary>
		protected string DatabaseName => Path.GetFileName(this.Connection.DataSource);

		public VfpCommand CreateCommand()
		{
			var command = this.Connection.CreateCommand();
			command.Transaction = this.Transaction;
			command.CommandType = System.Data.CommandType.Text;
			return command;
		}
	}
}
