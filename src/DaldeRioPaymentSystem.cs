/// <summary>
/// Payment systems, numbered by declaration order from 0.
/// </summary>
public enum DaldeRioPaymentSystem {
	Paypal,
	Xsolla
}
