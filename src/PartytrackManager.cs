/*
 * Thin wrapper over the static Partytrack calls. Init starts the tracker with the app id and key
 * and turns off advertisement optimization, so it must run before any send. SendPayment reports
 * each purchase as quantity 1, and the constants are ids passed to sendEvent.
 */
using UnityEngine;

public class PartytrackManager : Singleton<PartytrackManager>
{
  private const int EVENT_LV5 = 31838;
  private const int EVENT_LV7 = 27494;
  private const int EVENT_LV10 = 27495;
  private const int EVENT_OPEN_CHALLENGE_MODE = 27496;
  private const int EVENT_LV15 = 31839;
  private const int EVENT_LV20 = 31840;
  private const int EVENT_LV50 = 27497;
  private const int EVENT_CLEAR_TUTORAIL = 55876;

  public void Init()
  {
    Partytrack.start(0 /* app id */, "YOUR_PARTYTRACK_APP_KEY");
	  Partytrack.disableAdvertisementOptimize();
  }

  public void SendPayment( string itemName, string currencyCode, double price )
  {
    Partytrack.sendPayment( itemName, 1, currencyCode, price );
  }

  public void SendEventClearTutorial( )
  {
    Partytrack.sendEvent( EVENT_CLEAR_TUTORAIL );
  }

  public void SendEventLv( int lv )
  {
  }

  public void SendEventOpenChallengeMode( )
  {
  }
}
