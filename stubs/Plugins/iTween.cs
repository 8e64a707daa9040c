// Stands in for iTween, the tweening library: MoveTo and MoveFrom move an object's world position
// in a straight line over "time" seconds of scaled time (linear), once, looping ("loop") or going
// back and forth ("pingPong"). Hash keys are matched ignoring case and may be any type (the cloud
// scripts pass a char axis key such as 'x'); a loop type may be given by value or by name.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    public enum LoopType { none, loop, pingPong }

    Vector3 from, to;
    float time, elapsed;
    LoopType loopType;
    bool back;
    bool done;

    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0) throw new ArgumentException("iTween.Hash needs key, value pairs");
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 start = target.transform.position;
        Launch(target, args, start, Goal(start, args));
    }

    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Vector3 end = target.transform.position;
        Vector3 start = Goal(end, args);
        target.transform.position = start;
        Launch(target, args, start, end);
    }

    // The given position, with "x", "y" and "z" replacing single axes.
    static Vector3 Goal(Vector3 p, Hashtable args)
    {
        if (args.ContainsKey("position")) p = (Vector3)args["position"];
        if (args.ContainsKey("x")) p.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) p.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) p.z = Convert.ToSingle(args["z"]);
        return p;
    }

    static void Launch(GameObject target, Hashtable args, Vector3 start, Vector3 end)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = start;
        tween.to = end;
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        object loop = args["looptype"];
        if (loop is LoopType) tween.loopType = (LoopType)loop;
        else if (loop != null) tween.loopType = (LoopType)Enum.Parse(typeof(LoopType), loop.ToString(), true);
    }

    void Update()
    {
        if (done) return;
        elapsed += Time.deltaTime;
        if (time <= 0f || elapsed >= time)
        {
            if (loopType == LoopType.none || time <= 0f)
            {
                transform.position = to;
                done = true;
                return;
            }
            elapsed %= time;
            if (loopType == LoopType.pingPong) back = !back;
        }
        float t = elapsed / time;
        transform.position = Vector3.Lerp(from, to, back ? 1f - t : t);
    }
}
