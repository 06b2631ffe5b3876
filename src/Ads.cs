/*
 * Declares an empty Ads singleton component with no members of its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AppMetrica.Plugin;//引入SDK
using ShanYan.Plugin;
using VELMENEX.APP;


public class Ads:SingleMono<Ads>
{


}
