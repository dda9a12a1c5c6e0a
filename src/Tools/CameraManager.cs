/*
 * Converts between camera world space, screen pixels and a canvas laid out at its reference width.
 * It assumes 100 pixels per world unit and uses the main camera where none is passed. Only the
 * Expand match mode with matchWidthOrHeight 0 is handled; other modes log an error. Each instance
 * caches its screen rect after the first query.
 */
using UnityEngine;
using DG.Tweening;

namespace Tools
{
    public class CameraManager
    {
        /// <summary>
        /// Guards a one-time computation. After the first call, the camera argument is ignored and
        /// later camera moves are not reflected.
        /// </summary>
        bool _initRect = false;
        Rect _screenRect;

        /// <summary>
        /// 获取屏幕矩形 只初始化一次
        /// </summary>
        public Rect GetScreenRect(Camera camera = null)
        {
            if (!_initRect)
            {
                _initRect = true;
                if (camera == null)
                {
                    camera = Camera.main;
                }
                float pixelPerUnit = 100f;
                // For orthographicSize 5 and aspect 16/9 at the origin, height is 1000 and width
                // about 1777.8. That gives x about -888.9 and y -500, so the rect is centred on
                // the camera in pixel units.
                float height = 2f * camera.orthographicSize * pixelPerUnit;
                float width = height * camera.aspect;
                float x = camera.transform.position.x * pixelPerUnit - width * 0.5f;
                float y = camera.transform.position.y * pixelPerUnit - height * 0.5f;
                _screenRect = new Rect(x, y, width, height);
            }
            return _screenRect;
        }

        /// <summary>
        /// 1UI的长度相当于世界坐标系多少
        /// </summary>
        public float UILegthToWorld(float len, UnityEngine.UI.CanvasScaler canvasScaler)
        {
            // -1 is returned whenever the mode is not Expand with width matching.
            float result = -1f;
            if (canvasScaler.screenMatchMode == UnityEngine.UI.CanvasScaler.ScreenMatchMode.Expand)
            {
                if (canvasScaler.matchWidthOrHeight == 0)//以宽为参考系
                {
                    // Screen.width / referenceResolution.x is the canvas scale. For example, len
                    // 100 on a 1080-wide screen with reference 720 gives 100 * 0.01 / 1.5 ≈ 0.667
                    // world units.
                    result = len * 0.01f / (Screen.width / canvasScaler.referenceResolution.x);
                }
            }
            else
            {
                Debug.LogError("对齐格式没有FIX");
            }

            return result;
        }

    

        //UI坐标转换为世界坐标系
        public Vector3 UIToWorld(Vector3 point, Camera camera, UnityEngine.UI.CanvasScaler canvasScaler)
        {
            if (camera == null)
            {
                camera = Camera.main;
            }
            //UI标准的坐标就是屏幕的坐标
            var worldPos = camera.ScreenToWorldPoint(point);
            return worldPos;
        }

        //世界坐标系转换为ui坐标
        public Vector3 WorldToUI(Camera camera, Vector3 pos, UnityEngine.UI.CanvasScaler canvasScaler)
        {
            float referenceWidth = canvasScaler.referenceResolution.x;
            float referenceHeight = canvasScaler.referenceResolution.y;
            // Viewport coordinates run from 0 to 1 across the screen, independent of resolution.
            Vector3 screenPoint = camera.WorldToViewportPoint(pos);

            //注意 1.这并没有真正改变屏幕分辨率 屏幕分辨率还是和原来一样
            // 2.实际的UI坐标是unit为单位的(左上坐标原点可以修补 即0,0) 而我们这的设计的UI分辨率是根据屏幕像素为单位的(并且默认宽度 使得物体左右偏移)

            if (canvasScaler.screenMatchMode == UnityEngine.UI.CanvasScaler.ScreenMatchMode.Expand)
            {
                if (canvasScaler.matchWidthOrHeight == 0)//以宽为参考系
                {
                    referenceHeight = Screen.height / (Screen.width / referenceWidth);
                }
            }
            else
            {
                Debug.LogError("对齐格式没有FIX");
            }
            // Runs on every path, so the height always follows the screen aspect at
            // referenceWidth. For example, a 1080x1920 screen with width 720 gives 1280.
            referenceHeight = Screen.height / (Screen.width / referenceWidth);

            // Moves the origin to the canvas centre. Viewport (0.5, 0.5) maps to (0, 0), and (1,
            // 1) maps to (360, 640) in the example above.
            Vector3 worldPos = new Vector3(screenPoint.x * referenceWidth - referenceWidth * 0.5f, screenPoint.y * referenceHeight - referenceHeight * 0.5f);
            return worldPos;
        }
    }
}
