// Stand-in for the camera image effects: plain behaviours that can be enabled and disabled.
// Nothing is rendered, so they hold no settings.
using UnityEngine;

public class DepthOfFieldScatter : MonoBehaviour { }
public class FastBloom : MonoBehaviour { }
public class SunShafts : MonoBehaviour { }
public class ContrastStretchEffect : MonoBehaviour { }
public class ScreenOverlay : MonoBehaviour { }
public class NoiseAndGrain : MonoBehaviour { }
