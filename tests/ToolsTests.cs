using Tools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolsTests : Play
{
	[Fact]
	public void CameraManagerConvertsBetweenScreenUiAndWorld()
	{
		CameraManager manager = new CameraManager();
		CanvasScaler scaler = Get<CanvasScaler>("Canvas");
		// The scaler is configured before any query, so every expected value below assumes Expand
		// mode and a 360x640 reference.
		scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
		scaler.referenceResolution = new Vector2(360, 640);
		Rect rect = manager.GetScreenRect();
		// The expected origin is minus half the expected size (-90 = -180/2, -160 = -320/2), so
		// the rect is centred on zero.
		Assert.Equal(new Vector3(-90, -160, 0), new Vector3(rect.x, rect.y, 0));
		Assert.Equal(new Vector3(180, 320, 0), new Vector3(rect.width, rect.height, 0));
		Assert.Equal(0.005f, manager.UILegthToWorld(1, scaler), 5);
		Assert.Equal(new Vector3(0.9f, 1.6f, -10), manager.UIToWorld(new Vector3(720, 1280, 0), null, scaler));
		// At 0.005 world units per UI unit, 0.45 / 0.005 = 90 and 0.8 / 0.005 = 160.
		Assert.Equal(new Vector3(90, 160, 0), manager.WorldToUI(Camera.main, new Vector3(0.45f, 0.8f, 0), scaler));
	}
}
