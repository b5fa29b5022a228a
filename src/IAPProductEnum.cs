/// <summary>
/// None is -1, so Hook is 0 and Count evaluates to 10, one past ProductForTest.
/// </summary>
public enum IAPProductEnum
{
    None = -1,
    Hook,
    Bait,
    Timer,
    Magic,
	Heart1,
	Diamond30,
	Diamond65,
	Diamond180,
    Diamond10,
    ProductForTest,
	Count
}
