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
			// The plugin form must exist first because the template is built around it.
			this.FrmPlugin = new FrmBgnekretnineNet(account, (dynamic)frmMenu);
			this.FrmTemplate = new FrmTemplate(account, (dynamic)frmMenu, this.FrmPlugin);
		}

		public string Name()
		{
			string text = this.Account.Code;
			// The name joins the account code, this separator and the account id.
			string text2 = global::Module1.SERT("⪑", 409086652);
			return text + text2 + this.Account.Id.ToString();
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
