using System;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class DebugTest
{
    readonly ITestOutputHelper o;
    public DebugTest(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void Trace()
    {
        var err = new System.IO.StringWriter(); Console.SetError(err);
        Run.Game();
        for (int i = 0; i < 150; i++)
        {
            Run.Wait(1/60f); if (i == 130) PlayableCharacter.pcinstance.GetComponent<Jumper>().Jump();
            if (i < 110) continue;
            var pc = PlayableCharacter.pcinstance;
            string s = "t=" + Time.timeSinceLevelLoad + " pc=" + (pc == null ? "null" : pc.transform.position.ToString());
            foreach (var go in GameObject.FindGameObjectsWithTag("RoadBlocker")) s += " rb " + go.name + "@" + go.transform.position + " p=" + go.transform.parent?.name;
            o.WriteLine(s);
        }
        o.WriteLine("ERR:" + err.ToString());
    }
}
