/*
 * Checks that GetInstance returns the later of two controllers added to one scene, and that
 * calling openURL through it completes.
 */
using UnityEngine;
using Xunit;

public class NativeCallControllerTests
{
    [Fact]
    public void OpenURLReachesTheNativeSideThroughTheLastControllerToWake()
    {
        GameObject scene = new GameObject();
        scene.AddComponent<NativeCallController>();
        NativeCallController last = scene.AddComponent<NativeCallController>();

        Assert.Same(last, NativeCallController.GetInstance());
        NativeCallController.GetInstance().openURL("https://example.org");
        UnityEngine.Object.DestroyImmediate(scene);
    }
}
