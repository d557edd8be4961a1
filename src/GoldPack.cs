/// <summary>
/// Gold pack sizes; Pack25 is 0 and is the default.
/// </summary>
public enum GoldPack {
	Pack25,
    Pack50,
    Pack100,
    Pack200,
    Pack500,
	Pack1000,
}
