using UnityEngine;

/// <summary>
/// Game.Update calls Update each frame: a touch becomes a world point through the camera of the screen
/// shown, and the active Button2D whose rectangle holds it gets Action().
/// </summary>
[System.Serializable]
public class InputControl
{
    public void Update()
    {
        if (!Input.GetMouseButtonDown(0))
            return;

        Game game = Collector.GameComponent;
        Camera camera = (game.gameState == GameState.Store) ? game.StoreCamera : game.GameplayCamera;
        Vector3 point = camera.ScreenToWorldPoint(Input.mousePosition);

        foreach (Button2D button in Object.FindObjectsOfType<Button2D>())
        {
            Vector3 leftTop = button.GetLeftTopPoint();
            Vector3 rightBottom = button.GetRightBottomPoint();

            if (point.x >= leftTop.x && point.x <= rightBottom.x && point.y <= leftTop.y && point.y >= rightBottom.y)
            {
                button.Action();
                return;
            }
        }
    }
}
