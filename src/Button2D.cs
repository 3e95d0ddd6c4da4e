/*
 * Makes a sprite act as a button. A call to Action plays the click sound unless muted, can briefly
 * show the highlighted material, and then runs Event. Event sends the chosen ButtonEvent to a
 * Collector service or to the UnityEvent assigned in the inspector. The clickable area is a
 * rectangle centred at the position plus offset, with half-extents bounds. It is exposed as two
 * corner points and drawn as a yellow gizmo.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class Button2D : MonoBehaviour
{
    public enum ButtonEvent
    {
        None,
        CashBuy,
        CoinsBuy,
        Play,
        Accept,
        SecretA,
        SecretB,
        Achievements
		, Weapon
		, FlippyHillsPage
    }
    /// <summary>
    /// Chooses which branch of Event runs; None invokes someEvent instead of a built-in action.
    /// </summary>
    public ButtonEvent customEvent;
    /// <summary>
    /// When true, Action does nothing at all, not even the sound.
    /// </summary>
    public bool isInactive;
    public UnityEvent someEvent;
	public int id;
	/// <summary>
	/// Half-width and half-height of the clickable rectangle, not its full size.
	/// </summary>
	public Vector2 bounds;
	public Vector2 offset;
	private bool isHighlighted;
	public SpriteRenderer spriteOfButton;
	public bool isHighlighting;
	public Material highlightedMaterial;
	private Material defaultMaterial;
	public bool isSoundless;
    /// <summary>
    /// Caches the sprite's starting material so the highlight can be undone. The two secret buttons
    /// are made silent here whatever the inspector says.
    /// </summary>
    void Start()
    {
		if (spriteOfButton != null)
			defaultMaterial = spriteOfButton.material;

        if(customEvent==ButtonEvent.SecretA||customEvent==ButtonEvent.SecretB)
            isSoundless=true;
    }


	public void Action()
	{
		if(isInactive==false)
		{
        if(isSoundless==false)
            Collector.soundComponent.Play_Button();
		// With highlighting on, Event is deferred to the end of the coroutine, so the action fires
		// a frame or more after the call. spriteOfButton must then be assigned.
		if (isHighlighting) {
			StartCoroutine (Highlighting_Coroutine ());
			return;
		}
		Event ();
		}
	}

	public void Event()
	{
			switch (customEvent) {
			
			case ButtonEvent.None:
                    someEvent.Invoke();
				break;
			case ButtonEvent.CashBuy:
                    Collector.StoreComponent.Initialize_Buy_For_Cash();
				break;
			case ButtonEvent.CoinsBuy:
                    Collector.StoreComponent.Initialize_BuyForCoins();
				break;
			case ButtonEvent.Play:
                // Play and Achievements are ignored while the store's developers screen is
                // visible.
                if (!Collector.StoreComponent.isDevelopersScreenVisible)
					Collector.StoreComponent.StartGameWithHero ();
				break;
			case ButtonEvent.Accept:
					Collector.StoreComponent.Initialize_AcceptPurchaseForCoins ();
				break;
                case ButtonEvent.SecretA:
                    Collector.GameComponent.CheckSecretKey('A');
                    break;
                case ButtonEvent.SecretB:
                    Collector.GameComponent.CheckSecretKey('B');
                    break;
                case ButtonEvent.Achievements:
                    if(!Collector.StoreComponent.isDevelopersScreenVisible)
                    Collector.GameServiceComponent.Achievements();
                    break;
                case ButtonEvent.Weapon:
                    Collector.StoreComponent.Open_Weapon_Store();
                break;
                case ButtonEvent.FlippyHillsPage:
                    GoFlippyPage();
                break;
			}
	}
    
    void GoFlippyPage() {
    
        Debug.Log("Go flippy app page");
    }

	IEnumerator Highlighting_Coroutine()
	{
		float timer = 0f;
		spriteOfButton.material = highlightedMaterial;
		isHighlighted = true;
		// Waits at least 0.02 seconds of accumulated frame time, which is usually one or two
		// frames.
		while (timer < 0.02f) {
			timer+=Time.deltaTime;
			yield return null;
		}
		spriteOfButton.material = defaultMaterial;
		isHighlighted = false;
		Event ();
	}

	/// <summary>
	/// Unity stops coroutines when the object is disabled, so an interrupted highlight would leave
	/// the highlighted material on. This puts the default back on re-enable.
	/// </summary>
	void OnEnable()
	{
		if(isHighlighted)
		spriteOfButton.material = defaultMaterial;

	}

    /// <summary>
    /// With position (1,2), offset (0.5,0) and bounds (2,1), this gives (-0.5,3) and
    /// GetRightBottomPoint gives (3.5,1). z is the button's own.
    /// </summary>
    public Vector3 GetLeftTopPoint()
    {
        Vector3 vector = new Vector3(transform.position.x+offset.x-bounds.x,transform.position.y+offset.y+bounds.y,transform.position.z);
        return vector;
    }

    public Vector3 GetRightBottomPoint()
    {
        Vector3 vector = new Vector3(transform.position.x+offset.x+bounds.x,transform.position.y+offset.y-bounds.y,transform.position.z);
        return vector;
    }

    void OnDrawGizmos()
    {
        float x = transform.position.x+offset.x;
        float y = transform.position.y+offset.y;
        float z = transform.position.z;
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(new Vector3(x-bounds.x,y+bounds.y,z),new Vector3(x+bounds.x,y+bounds.y,z));
        Gizmos.DrawLine(new Vector3(x-bounds.x,y-bounds.y,z),new Vector3(x+bounds.x,y-bounds.y,z));
        Gizmos.DrawLine(new Vector3(x-bounds.x,y-bounds.y,z),new Vector3(x-bounds.x,y+bounds.y,z));
        Gizmos.DrawLine(new Vector3(x+bounds.x,y-bounds.y,z),new Vector3(x+bounds.x,y+bounds.y,z));
    }

}
