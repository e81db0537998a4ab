/*
 * Exposes an account as a plugin: the constructor builds a plugin form and a template form that
 * receives it, and Start, Stop and ResetCount forward to the plugin form.
 */
using System.Threading.Tasks;
using Obsalin.Shared;

namespace Obsalin
{
	public class AppPlugin : IPlugin2
	{
		public readonly Account Account;

		public readonly FrmBgnekretnineNet FrmPlugin;

		public readonly FrmTemplate FrmTemplate;

		public AppPlugin(Account account, object frmMenu)
		{
			this.Account = account;
			this.FrmPlugin = new FrmBgnekretnineNet(account, frmMenu);
			this.FrmTemplate = new FrmTemplate(account, frmMenu, this.FrmPlugin);
		}

		public string Name()
		{
			// Joins the account code and id with a separator produced by Module1.SERT.
			return this.Account.Code + global::Module1.SERT("⪑", 409086652) + this.Account.Id.ToString();
		}

		public FrmTemplate PluginForm()
		{
			return this.FrmTemplate;
		}

		public async Task Start()
		{
			this.FrmPlugin.Start();
		}

		public void Stop()
		{
			this.FrmPlugin.Close();
		}

		public void ResetCount()
		{
			this.FrmPlugin.ResetCount();
		}
	}
}
