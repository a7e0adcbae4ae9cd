/// <summary>
/// Ride numbers used in sprite names ("pet_{0:D2}…"): each value is the number of its ride code,
/// e.g. SONIC is RIDE1 (VehicleSlot.RefreshIcon maps RIDE22 to the literal 22 the same way).
/// </summary>
public enum VehicleType
{
	SONIC = 1,
	KNUCKLE = 2,
	TAILS = 3,
	SILVER = 4,
	SHADOW = 5,
	BLAZE = 6,
	AMY = 7,
	GOLD_SONIC = 8,
	GOLD_KNUCKLE = 9,
	GOLD_TAILS = 10,
	GOLD_AMY = 11,
	RAW_SONIC = 12,
	RAW_KNUCKLE = 13,
	RAW_TAILS = 14,
	RAW_SILVER = 15,
	EGGMAN_SPIKE = 16,
	EGGMAN_FIRE = 17,
	METAL = 18,
	WHITE = 19,
	WHITE_IZON = 20,
	SILVER_IZON = 21
}
