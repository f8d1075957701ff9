// The shop's package offers (CashPriceManager): the main page opens the package popup only while an
// offer is left to show.
using Xunit;

public class CashPriceManagerTests
{
	[Fact]
	public void ReleasePackageOnceShownIsNotOfferedAgain()
	{
		CashPriceManager shop = Singleton<CashPriceManager>.Instance;
		shop.ClearOnlyPackage();
		shop.ReleasePackageID = 1;
		shop.ReleasePackageRemainCnt = 1;
		// As MsgBoxReleasePackage leaves it once it has shown the offer.
		shop.IsPackagePopupOpened = true;

		Assert.False(shop.IsNeedPackagePopupOpen);
		shop.ClearOnlyPackage();
	}
}
