// Stand-ins for outside code that the game's objects carry: the waypoint path mover (hoMove) and
// parts of a first-person controller kit. Only hoMove's enabled flag is used; the rest are only
// looked up or declared.
using UnityEngine;

public class hoMove : MonoBehaviour { }

public class FPSController : MonoBehaviour { }

public class GunHanddle : MonoBehaviour { }

public class TouchScreenVal { }
