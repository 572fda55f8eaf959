/*
 * Computes a day–night value from a sine of game time and publishes it to all shaders as _DayNight
 * every frame. It raises OnChangeLightCallback only when that value crosses 0.7, passing true
 * going up and false going down.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class DayNightManager : Singleton<DayNightManager>
{
    public float DayNight;

    private ChangeLightCallback changeLightCallback;

    public float speed = 10f;

    /// <summary>
    /// Starts at -1 so the first frame whose value is not exactly 0.7 fires a callback. After that
    /// it is 1 above the threshold and 0 below it.
    /// </summary>
    private int isUp = -1;

    public event ChangeLightCallback OnChangeLightCallback
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            this.changeLightCallback += value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            this.changeLightCallback -= value;
        }
    }

    public DayNightManager()
    {
    }

    private void Update()
    {
        // Maps sin from [-1, 1] to [0, 1]. At time 0 the value is 0.5, so the first callback is
        // false. With speed 10, a full cycle takes 2π/10 ≈ 0.63 s.
        this.DayNight = (Mathf.Sin(Time.time * this.speed) + 1f) / 2f;
        Shader.SetGlobalFloat("_DayNight", this.DayNight);
        if (this.DayNight > 0.7 && this.isUp != 1)
        {
            this.isUp = 1;
            if (this.changeLightCallback != null)
            {
                this.changeLightCallback(true);
            }
        }
        else
        {
            if (this.DayNight < 0.7 && this.isUp != 0)
            {
                this.isUp = 0;
                if (this.changeLightCallback != null)
                {
                    this.changeLightCallback(false);
                }
            }
        }
    }
}
