// 0PreStart's engine settings object (_BOOT_).
public static partial class Scenes
{
    [Builds("0PreStart")] static void Boot() => Root("_BOOT_", typeof(_BOOT_));
}
