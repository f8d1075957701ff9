/*
 * Declares a popup type that inherits SponsorPopup and adds no members.
 */
using UnityEngine;

public class SponsorChangePopup : SponsorPopup
{
}
