/*
 * Flashes the sprite toward red for fAllTime seconds when Show is called, easing there and back in
 * Update.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ShowHurtRed : MonoBehaviour
{
    private float fTime;
    public float fAllTime = 0.2f;

    private bool bShow;

    Color aColor = Color.red;

    SpriteRenderer aSpriteRenderer;

    private Color BaseColor;

    void Awake()
    {
        aSpriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (bShow)
        {
            fTime += Time.deltaTime;

            float fRate = fTime / fAllTime;
            if (fRate >= 1)
                fRate = 1;
            // sin(rate·180°) goes 0→1→0, so the color peaks at full red halfway through. With
            // fAllTime 0.2, at 0.1 s the rate is 0.5 and sin 90° is 1.
            float fRealRate = Mathf.Sin(fRate * 180 * Mathf.Deg2Rad);
            Color aCurColor = Color.Lerp(BaseColor, aColor, fRealRate);

            aSpriteRenderer.color = aCurColor;
            aSpriteRenderer.material.SetColor("_Color", aCurColor);
            aSpriteRenderer.material.SetFloat("_Metallic", 3);
            if (fTime >= fAllTime)
            {
                bShow = false;
                aSpriteRenderer.material.SetFloat("_Metallic", 1);
            }
        }
    }

    public void Show()
    {
        if (aSpriteRenderer == null)
            return;
        // A repeat Show during a flash first restores the saved color, so BaseColor never captures
        // a red tint.
        if (bShow)
            aSpriteRenderer.color = BaseColor;
        else
            BaseColor = aSpriteRenderer.color;
        bShow = true;
        fTime = 0;
    }
}
