/// <summary>
/// Three purchase kinds numbered 0 to 2: consumable, non-consumable and subscription.
/// </summary>
public enum AN_InAppType {
	Consumable = 0,
	NonConsumable = 1,
	Subscription = 2
}
