// Stand-in for the Amplitude analytics SDK: each call prints one line with its event and values.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Amplitude
{
    public static Amplitude Instance { get; } = new Amplitude();
    /// <summary>
    /// Has no effect here; every call logs whether it is set or not.
    /// </summary>
    public bool logging;

    public void init(string apiKey) => Debug.Log("Amplitude: init");
    public void logEvent(string evt) => Debug.Log("Amplitude: " + evt);
    public void logEvent(string evt, IDictionary<string, object> properties) => Debug.Log("Amplitude: " + evt + " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}");
    public void setUserProperty(string property, string value) => Debug.Log("Amplitude: user " + property + "=" + value);
    public void setUserProperty(string property, float value) => Debug.Log("Amplitude: user " + property + "=" + value);
    public void setOnceUserProperty(string property, string value) => Debug.Log("Amplitude: user once " + property + "=" + value);
}
