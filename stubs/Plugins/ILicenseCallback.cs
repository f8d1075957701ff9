// Stands in for the in-app billing SDK's licence-check callback (ILicenseCallback).
public interface ILicenseCallback
{
	void AUTHORIZE_LICENSE_SUCCESS(object stateValue);
	void AUTHORIZE_LICENSE_FAILED(object stateValue);
}
