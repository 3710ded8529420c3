using System.IO;
using Xunit;

/// <summary>
/// Buying the full game through the store stand-in, which answers unpaid unless a test pays.
/// </summary>
public class PurchaseTests
{
	const string Buy = "click Purchase\nwait 0.1\nclick BuyFull\nwait 0.1\nclick Buy\nwait 0.05\nshow\nwait 0.1\nshow\nclick OK\nwait 0.1\nshow\n";

	[Fact]
	public void BuyingFromTheMenuWaitsThenFails()
	{
		string output = Start.Run(Start.Prefs("buymenu"), "wait 8.5\n" + Buy + "click Cancel\nwait 0.1\nshow\nclick OK\nwait 0.1\nshow\n");
		Assert.Contains("PleaseWaitFrame/PleaseWaitText \"Please wait\"", Start.Show(output, 0));
		Assert.Contains("BuyFullFrame/Buy button NORMAL 160x60 disabled", Start.Show(output, 0));
		Assert.Contains("PurchaseStatusFrame/StatusText \"PURCHASE\"", Start.Show(output, 1));
		Assert.Contains("PurchaseStatusFrame/StatusText2 \"FAILED!\"", Start.Show(output, 1));
		Assert.DoesNotContain("PleaseWaitFrame", Start.Show(output, 1));
		Assert.DoesNotContain("PurchaseStatusFrame", Start.Show(output, 2));
		Assert.Contains("BuyFullFrame/Buy button NORMAL 160x60\n", Start.Show(output, 2));
		Assert.DoesNotContain("BuyFullFrame", Start.Show(output, 3));
		Assert.Contains("PurchaseFrameController/BuyFull button NORMAL 160x60\n", Start.Show(output, 3));
		Assert.DoesNotContain("PurchaseFrameController", Start.Show(output, 4));
		Assert.Contains("Menu/Purchase button NORMAL 160x60\n", Start.Show(output, 4));
	}

	[Fact]
	public void BuyingFromThePremiumDialogFailsBackToIt()
	{
		string output = Start.Run(Start.Prefs("buycustom"), "wait 8.5\nclick Play\nwait 0.8\nclick LevelListButton 0\nwait 0.1\nclick Vehicle\nclick Vehicle\nwait 0.1\nclick Play\nwait 0.7\n"
			+ "click BuyFull\nwait 0.05\nshow\nwait 0.1\nshow\nclick OK\nwait 0.1\nshow\n");
		Assert.Contains("PleaseWaitFrame/PleaseWaitText \"Please wait\"", Start.Show(output, 0));
		Assert.Contains("PurchaseStatusFrame/StatusText2 \"FAILED!\"", Start.Show(output, 1));
		Assert.Contains("CustomizationPurchaseController/BuyFull button NORMAL 160x60\n", Start.Show(output, 2));
		Assert.DoesNotContain("PurchaseStatusFrame", Start.Show(output, 2));
		Assert.Contains("scene customization", Start.Show(output, 2));
	}

	[Fact]
	public void APaidPurchaseOwnsTheFullGameAcrossStarts()
	{
		string prefs = Start.Prefs("paid");
		Start.Inside(() =>
		{
			AmazonIAP.paysForPurchases = true;
			string paid = Start.Here(Start.PrefsFile("paid"), "wait 8.5\n" + Buy + "click Cancel\nwait 0.1\nclick OK\nwait 0.1\n" + Start.ToFirstLevel
				+ "touch Finish\nwait 14\nclick Retry\nwait 0.7\nwait 3.3\ntouch Finish\nwait 14\nclick Next\nwait 0.7\nshow\n");
			Assert.Contains("PurchaseStatusFrame/StatusText2 \"IS SUCCESSFUL!\"", Start.Show(paid, 1));
			Assert.Contains("BuyFullFrame/BoughtCaption \"YOU OWN THE FULL GAME\"", Start.Show(paid, 2));
			Assert.DoesNotContain("BuyFullFrame/Buy ", Start.Show(paid, 2));
			Assert.True(ApplicationManager.instance.isFullGameBought);
			Assert.DoesNotContain("ad flurry shows", paid);
			Assert.Contains("Level 02", Start.Show(paid, 3));
		});
		Assert.Contains("string purchaseStatuses 1", File.ReadAllText(prefs));

		string output = Start.Run(prefs, "wait 8.5\nclick Purchase\nwait 0.1\nclick BuyFull\nclick OK\nwait 0.1\nclick Play\nwait 0.8\nshow\nclick LevelListButton 0\nwait 0.1\nclick Driver\nclick Driver\nclick Vehicle\nclick Vehicle\nwait 0.1\nclick Play\nwait 0.7\nshow\n");
		Assert.Contains("> click BuyFull\nno control BuyFull\n", output);
		Assert.Contains("LevelListButton 9/Locked sprite", Start.Show(output, 0));
		Assert.DoesNotContain("BuyLocked", Start.Show(output, 0));
		Assert.Contains("scene tutorial", Start.Show(output, 1));
	}
}
