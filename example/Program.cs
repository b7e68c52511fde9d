// Does Unity's part: makes the scene, calls Start, then Update after each input line, and prints.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    // Each public field gets a new object, the menu is hidden, and an 800 by 600 surface stands at z 10.
    public static KnifeLightMgr MakeScene()
    {
        var mgr = new KnifeLightMgr();
        foreach (var f in typeof(KnifeLightMgr).GetFields())
            f.SetValue(mgr, Activator.CreateInstance(f.FieldType));
        mgr.panelMenu.SetActive(false);
        Physics.colliders = new() { new BoxCollider { center = new(400, 300, 10), size = new(800, 600, 0) } };
        return mgr;
    }

    // Calls a message such as Start or Update by its name, as Unity does.
    public static void Send(KnifeLightMgr mgr, string message) =>
        typeof(KnifeLightMgr).GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mgr, null);

    public static void Main()
    {
        var mgr = MakeScene();
        Send(mgr, "Start");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var w = line.Split(' ');
            var target = typeof(KnifeLightMgr).GetField(w[0])?.GetValue(mgr);
            if (target is Slider slider) slider.value = float.Parse(w[1]);
            else if (target is Toggle toggle) toggle.isOn = bool.Parse(w[1]);
            else if (target is Button button) button.onClick.Invoke();
            else Input.mousePosition = new(float.Parse(w[0]), float.Parse(w[1]), 0);
            Send(mgr, "Update");
            var c = mgr.trailKnifeLight.sharedMaterial.GetColor("_Color");
            var p = mgr.point.transform.position;
            Console.WriteLine($"colour ({c.r:0.###}, {c.g:0.###}, {c.b:0.###}), trail {mgr.trailKnifeLight.time} s, " +
                $"heat wave shown {mgr.trailHeatWave.gameObject.activeSelf}, menu open {mgr.panelMenu.activeSelf}, point ({p.x}, {p.y}, {p.z})");
        }
    }
}
