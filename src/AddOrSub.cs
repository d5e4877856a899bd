/// <summary>
/// 加或减: a + b when equipping, a - b when removing (EqumentSlot.ChangeAttributes).
/// </summary>
public delegate int AddOrSub(int a, int b);
