/*
 * Drives a character's Animator from movement: SetDirection switches the run flag and records left
 * or right facing, and PlayAttackAni fires the attack animation at a given speed.
 */
using UnityEngine;

public class CharacterRenderer : MonoBehaviour
{
    Animator animator;
    /// <summary>
    /// Index 0 is left and 1 is right, matching DirectionToIndex.
    /// </summary>
    public static readonly string[] staticDirections = { "idle_left", "idle_right" };
    public static readonly string[] runDirections = { "run_left", "run_right" };

    AnimatorOverrideController m_aAnimatorOverrideController;
    
    public int lastDirection;
    public string movename;
    public Vector2 v;

    Animation m_aAnimation;
    // Use this for initialization
    void Awake()
    {
        animator = GetComponent<Animator>();
        m_aAnimation = GetComponent<Animation>();
        m_aAnimatorOverrideController = animator.runtimeAnimatorController as AnimatorOverrideController;
    }

    void Start()
    {

    }

    void Update()
    {
    }

    internal void SetDirection(Vector2 direction)
    {
        v = direction;

        // Facing is kept in lastDirection, and movename takes the name for that facing from the
        // chosen array.
        string[] directionArray = null;
        // Near-zero input counts as standing; lastDirection is left unchanged, so idle faces the
        // way last moved.
        if (direction.magnitude < 0.01f)
        {
            animator.SetBool("run", false);
            directionArray = staticDirections;
        }
        else
        {
            animator.SetBool("run", true);
            directionArray = runDirections;
            lastDirection = DirectionToIndex(direction);
        }

        movename = directionArray[lastDirection];
    }

    public void PlayAttackAni(float fspeed)
    {
        

            // The speed parameter is set before the trigger fires, so the attack plays at fspeed.
            animator.SetFloat("attackspeed", fspeed);
            animator.SetTrigger("attack");
        
    }

    private int DirectionToIndex(Vector2 direction)
    {
        if (direction.x > 0)
        {
            return 1;
        }
        else if (direction.x < 0)
        {
            return 0;
        }
        // Purely vertical movement, with x exactly 0, keeps the previous facing.
        return lastDirection;
    }
}
