// The start: plays the Unity engine's part for the scripts and no more. It builds the scene, shows
// the balance, and turns each argument into a pointer press ("x,y") in one OnGUI frame or, for any
// other argument, a URL opened through NativeCallController as a scene button would.
using System;
using UnityEngine;

GameObject scene = new GameObject();
scene.AddComponent<CurrencySystem>().useDebugMode = true;
scene.AddComponent<NativeCallController>();

Console.WriteLine("Basic: " + CurrencySystem.CurrencyOwned(CurrencyType.Basic));
CurrencySystem.OnCurrencyOwnedChanged += (type, amount) => Console.WriteLine(type + ": " + amount);

foreach (string arg in args)
{
    string[] point = arg.Split(',');
    if (point.Length == 2 && float.TryParse(point[0], out float x) && float.TryParse(point[1], out float y))
    {
        GUI.pointerPress = (x, y);
        scene.SendMessage("OnGUI");
        GUI.pointerPress = null;
    }
    else
    {
        NativeCallController.GetInstance().openURL(arg);
    }
}
