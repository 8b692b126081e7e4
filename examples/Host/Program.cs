// The host's part: lays out the plant scene, then plays the native app's messages and the fingers,
// a frame a line, and prints the plant model in the scene and the camera.
using System;
using UnityEngine;

public static class Host
{
    public static void Main()
    {
        BuildScene();
        string line;
        // The loop ends when standard input ends, since ReadLine then gives null.
        while ((line = Console.ReadLine()) != null)
        {
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Touches are cleared on every line, so fingers last one frame and a line without
            // "touch" has none.
            Input.touches.Clear();
            if (w.Length > 0 && w[0] == "touch")
            {
                // touch <phase> <x> <y> <dx> <dy>, once or twice
                for (int i = 0; i + 5 < w.Length; i += 6)
                {
                    // Each finger takes six words from i; w[i] is the "touch" word, checked only
                    // for the first finger, and fewer than six leftover words are dropped. A bad
                    // phase or number throws and ends the host.
                    Input.touches.Add(new Touch
                    {
                        phase = Enum.Parse<TouchPhase>(w[i + 1]),
                        position = new Vector2(float.Parse(w[i + 2]), float.Parse(w[i + 3])),
                        deltaPosition = new Vector2(float.Parse(w[i + 4]), float.Parse(w[i + 5]))
                    });
                }
            }
            else if (w.Length == 3)
            {
                // <GameObject> <method> <message>, as the native app's UnitySendMessage
                Scene.UnitySendMessage(w[0], w[1], w[2]);
            }
            // A frame runs after every line, message or not, so a message's effects show in the
            // same printed line.
            Scene.Frame();
            var plant = GameObject.FindWithTag("Player");
            // The camera must stay in the scene under this name, or this line throws.
            var cam = GameObject.Find("Main Camera").transform;
            Console.WriteLine($"{line}: plant {plant?.name ?? "none"}, camera {cam.position} {cam.rotation}");
        }
    }

    public static void BuildScene()
    {
        // The scene and touches are static, so clearing them lets BuildScene run again from a
        // blank start.
        Scene.objects.Clear();
        Input.touches.Clear();

        var cam = new GameObject("Main Camera");
        cam.transform.position = new Vector3(0, 6, -13);
        cam.AddComponent<PlantRotate>();

        // The flower's prefab; it and its models stay out of the scene.
        var summon1 = new GameObject("Summoner1");
        var s = summon1.AddComponent<Summoner1>();
        s.phase1 = Model(1);
        s.phase2 = Model(2);
        s.phase3 = Model(3);
        s.phase4 = Model(4);

        var listen = new GameObject("ListenManager");
        // Message lines must use this object name, since UnitySendMessage finds the receiver by
        // name.
        listen.AddComponent<ListenManager>().summon1 = summon1;

        Scene.objects.Add(cam);
        Scene.objects.Add(listen);
    }

    // A blank placeholder: the flower's art is missing.
    static GameObject Model(int phase) => new GameObject("flower" + phase) { tag = "Player" };
}
