/*
 * Represents one grid cell in the puzzle: it holds an operator, a value and a grid position, and
 * sends mouse events on to its Grid. Awake caches the optional MovablePiece, ColorPiece,
 * ClearablePiece and collider components. Init then places the piece, scales it to the column
 * count, takes its operator and value from the GamePlayControllerScript singleton and, for NORMAL
 * pieces, raises the controller's usage counts. A click while the game is playing toggles the
 * piece's selection sprite and its place in grid.pressedPieces.
 */
using UnityEngine;

public class GamePiece : MonoBehaviour
{

    /// <summary>
    /// Replaced in Init by the controller's least-used operator.
    /// </summary>
    public string pieceOperator = "+";
    public int score;
    public Sprite greyBox;
    public Sprite redBox;
    public Sprite greenBox;
    public SpriteRenderer spriteRenderer;
    public int pieceValue;
    private Sprite selectedSprite;
    public bool isCurrentlyPressed;
    private int x;

    public int X
    {
        get
        {
            return x;
        }
        set
        {
            // Without a MovablePiece component, assignments to X and Y are ignored. Init writes
            // the fields directly and so sets them regardless.
            if (IsMovable())
            {
                x = value;
            }
        }
    }

    private int y;
    public int Y
    {
        get
        {
            return y;
        }
        set
        {
            if (IsMovable())
            {
                y = value;
            }
        }
    }

    public string pieceUniqueId;

    private Grid.PieceType type;
    public Grid.PieceType Type
    {
        get
        {
            return type;
        }
    }

    private Grid grid;
    public Grid GridRef
    {
        get
        {
            return grid;
        }
    }

    private BoxCollider2D boxCollider;
    private MovablePiece movableComponent;
    public MovablePiece MovableComponent
    {
        get
        {
            return movableComponent;
        }
    }

    private ColorPiece colorComponent;
    public ColorPiece ColorComponent
    {
        get
        {
            return colorComponent;
        }
    }

    private ClearablePiece clearableComponent;
    public ClearablePiece ClearableComponent
    {
        get
        {
            return clearableComponent;
        }
    }

    private string[] operatorArr;

    void Awake ()
    {
        movableComponent = GetComponent<MovablePiece>();
        colorComponent = GetComponent<ColorPiece>();
        clearableComponent = GetComponent<ClearablePiece>();
        boxCollider = GetComponent<BoxCollider2D>();
    }

    void Start ()
    {
        
    }

    // Update is called once per frame
    void Update ()
    {
        
    }

    public void Init(int _x, int _y, Grid _grid, Grid.PieceType _type)
    {
        x = _x;
        y = _y;
        grid = _grid;
        type = _type;

        // now arrange the size of pieces based on column No.
        float camHeight = Camera.main.orthographicSize * 2f * 0.55f;
        float screenHeight = Camera.main.orthographicSize * 2f * Camera.main.aspect;

        if (_type == Grid.PieceType.NORMAL)
        {
            Debug.Log("this is the width = " + spriteRenderer.sprite.bounds.size.x);
            Debug.Log("this is the height = " + spriteRenderer.sprite.bounds.size.y);
        }

        Vector3 tempScale = transform.localScale;
        // The width scale is grid.width divided by grid.xDim times the current x scale, minus
        // 0.15. The height is 1.42 times the width, which keeps every piece the same shape
        // whatever the column count.
        tempScale.x = grid.width / grid.xDim * tempScale.x - 0.15f;
        tempScale.y = tempScale.x*1.42f;

        transform.localScale = tempScale;

        // The controller must already be initialised, because both calls read its count
        // dictionaries or level pools.
        pieceOperator = GamePlayControllerScript.instance.GetNextOperator();
        pieceValue = GamePlayControllerScript.instance.GetNextValue();
        // update current grid elements counters
        if (type.Equals(Grid.PieceType.NORMAL))
        {
            GamePlayControllerScript.instance.updateOperatorCount(pieceOperator, true);
        }
        if (type.Equals(Grid.PieceType.NORMAL))
        {
            GamePlayControllerScript.instance.updateNumbersCount(pieceValue.ToString(), true);
        }

        // A fresh GUID gives each piece an id that stays distinct even after positions change.
        pieceUniqueId = System.Guid.NewGuid().ToString();
    }

    private void OnMouseEnter ()
    {
        grid.EnterPiece(this);
    }

    private void OnMouseDown ()
    {
        // Clicks are ignored unless the state string equals IS_PLAYING, for example while starting
        // or paused.
        if (GamePlayControllerScript.instance.GetGameState().Equals(GamePlayControllerScript.GameState.IS_PLAYING.ToString()))
        {
            Debug.Log("Mouse Down Detected ========--> " + gameObject.name);
            Debug.Log("Mouse Down Detected ========--> " + type);

            if (type.Equals(Grid.PieceType.NORMAL))
            {
                // This local variable hides the spriteRenderer field and is the renderer on the
                // child object named "piece".
                SpriteRenderer spriteRenderer = transform.Find("piece").GetComponent<SpriteRenderer>();
                // update spriteRenderer piece pressed status
                if (spriteRenderer.sprite == greyBox)
                {
                    spriteRenderer.sprite = selectedSprite;
                }
                else
                {
                    spriteRenderer.sprite = greyBox;
                }

                // The flag and the pressedPieces membership flip together, so a second click
                // removes the piece that the first click added.
                isCurrentlyPressed = !isCurrentlyPressed;

                if (!isCurrentlyPressed)
                {
                    grid.removeFromPressedPiecesArray(this);
                }
                else
                {
                    grid.pressedPieces.Add(this);
                }
                grid.PressPiece(this);
            }
        }
    }

    /// <summary>
    /// Also records the sprite as the selected look that OnMouseDown restores, so it needs to be
    /// called before the first click.
    /// </summary>
    public void setSprite (Sprite sprite)
    {
        spriteRenderer.sprite = sprite;
        selectedSprite = sprite;
    }

    private void OnMouseUp ()
    {
        grid.ReleasePiece();
    }

    public bool IsMovable ()
    {
        return movableComponent != null;
    }

    public bool IsColored()
    {
        return colorComponent != null;
    }

    public bool IsClearable()
    {
        return clearableComponent != null;
    }
}
