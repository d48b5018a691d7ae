/*
 * Shows a screen-space sprite arrow that points toward a stored waypoint as seen from the camera.
 * Start builds the sprite, so Show and Update rely on it having run. Show chooses a direction,
 * sets the sprite's screen and texture rects through GetDirectionArrowInfo and adds it to
 * KZSpriteCollection, and Hide removes it. While shown, Update recomputes the direction every
 * frame and rewrites the rects only when the direction changes.
 */
using UnityEngine;

public partial class MoveArrow : ExtendedBehaviour
{
    public enum Direction { Up, Down, Left, Right };
	
	public Material material;
   
    KZSprite arrowInstance;
	
    bool displayArrow = false;

    private Vector3 DirectionalWaypoint;

    /// <summary>
    /// Last direction seen by Update. Show doesn't set it, but Show writes the rects itself.
    /// </summary>
    private Direction lastDirection;

    void Start()
    {
        arrowInstance = new KZSprite(material);
    }

    void Update()
    {
        if (displayArrow)
        {
            Direction d;
            d = FindArrowDirection();
            if (lastDirection != d)
            {
                Rect screenPos = new Rect();
                Rect texturePos = new Rect();
                GetDirectionArrowInfo(d, ref screenPos, ref texturePos);
            arrowInstance.ScreenPosition = screenPos;
            arrowInstance.TexturePosition = texturePos;
            }
            lastDirection = d;
        }
    }

    /// <summary>
    /// Returns false if already shown, so the sprite is never added to the collection twice.
    /// </summary>
    public bool Show()
    {
        if (displayArrow)
        {
            return false;
        }
        Direction d;
        d = FindArrowDirection();
        Rect screenPos = new Rect();
        Rect texturePos = new Rect();
        GetDirectionArrowInfo(d, ref screenPos, ref texturePos);
        arrowInstance.ScreenPosition = screenPos;
        arrowInstance.TexturePosition = texturePos;
        KZSpriteCollection.AddSprite(arrowInstance);

        displayArrow = true;
        return true;
    }

    public bool Hide()
    {
        if (displayArrow == false)
        {
            return false;
        }
        if (displayArrow && arrowInstance != null)
            KZSpriteCollection.RemoveSprite(arrowInstance);
        displayArrow = false;
        return true;
    }

    public void SetDirectionWaypoint(Vector3 waypoint)
    {
        DirectionalWaypoint = waypoint;
    }

    /// <summary>
    /// The camera's axes are used so the test uses the view direction, from the player's position.
    /// </summary>
    private Direction FindArrowDirection()
    {
        Direction dir = Direction.Up;

        Transform playerRotation = Game.camera.CachedTransform;

        Vector3 user = DirectionalWaypoint - Game.player.CachedTransform.position;
        // The two probe axes are forward turned toward right and toward left by a 0.4 share of
        // right, compared in the ground plane. The second keeps its y, which doesn't matter
        // because user.y is already zero.
        Vector3 up = (playerRotation.forward) + (playerRotation.right * 0.4f);
        user.y = 0;
        up.y = 0;
        float firstDotProduct = GetDotProduct(user, up);

        up = (playerRotation.forward) - (playerRotation.right * 0.4f);
        float secondDotProduct = GetDotProduct(user, up);

        // For a unit offset straight to the right, the first axis gives 0.4 and the second gives
        // -0.4, so the result is Right. A target straight behind gives both dots negative, so
        // Down. A dot of exactly zero matches no case and leaves Up.
        if (firstDotProduct < 0 && secondDotProduct < 0)
        {
            dir = Direction.Down;
        }
        else
            if (firstDotProduct < 0 && secondDotProduct > 0)
            {
                dir = Direction.Left;
            }
            else
                if (firstDotProduct > 0 && secondDotProduct > 0)
                {
                    dir = Direction.Up;
                }
                else
                    if (firstDotProduct > 0 && secondDotProduct < 0)
                    {
                        dir = Direction.Right;
                    }
        return dir;
    }

    float GetDotProduct(Vector3 a, Vector3 b)
    {
        return (a.x * b.x) + (a.y * b.y) + (a.z * b.z);
    }
}
