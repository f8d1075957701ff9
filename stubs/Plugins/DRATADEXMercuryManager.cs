// Stands in for the event-banner SDK manager (Mercury): there are no event banners here, so each
// showing is closed at once and the login scene may go on to the main scene.
public class DRATADEXMercuryManager : SingletonBehaviour<DRATADEXMercuryManager>
{
	public void ShowEvent(bool isShow = true)
	{
		if (LoginManager.Instance != null)
			LoginManager.Instance.IsMercuryClosed = true;
	}
}
