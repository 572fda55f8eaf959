// The free gacha box was taken.
public delegate void FreeGachaClaimed();
