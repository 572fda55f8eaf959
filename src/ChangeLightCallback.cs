// DayNightManager's event: true when the light rises above the day threshold, false when it falls below.
public delegate void ChangeLightCallback(bool isDay);
