/*
 * Shows a floating text label and then removes it. CreateFloater starts a coroutine that sets
 * floaterText, swaps in a language-specific font unless the text looks numeric, and widens the
 * background to fit. It then pops the label in, drifts it down and fades it out. Finally it
 * restores the standard font and either despawns the object or destroys it. The object needs a
 * TMP_Text component and a child named "bg" carrying a tk2dSlicedSprite.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using TMPro; 

public class removeFloater : MonoBehaviour {
    public string floaterText;
    public int layer;
    public GameObject pool;

    public TMP_FontAsset standardFont;
    public Material standardMat;

    public void CreateFloater(){
        StartCoroutine(DestroyFloater());
    }

    void UpdateDisplayTextFont(TMP_Text text)
    {
        // check stays true only for text with no plus or minus sign that is not all digits. For
        // example, "+25" and "120" keep the current font, while "Level up" gets the language font.
        // An empty string counts as all digits, so it also keeps the font.
        bool check = true;

        if(text.text.Contains("+") || text.text.Contains("-"))
        {
            check = false;
        }
        else
        {
            string checkstr = text.text;
            if(checkstr.All(char.IsDigit))
            {
                check = false;
            }
        }
        if(check)
        {
            // The material is saved before any font swap, so CheckFontStyle receives the material
            // the text had going in.
            Material tempMat = text.fontMaterial;
            text.isRightToLeftText = false;
            if(I2.Loc.LocalizationManager.CurrentLanguage == "Russian")
            {
                if (text.font != LocManager.Instance.RussianFont)
                    text.font = LocManager.Instance.RussianFont;
            }
            if(I2.Loc.LocalizationManager.CurrentLanguage == "Korean")
            {
                if (text.font != LocManager.Instance.KoreanFont)
                    text.font = LocManager.Instance.KoreanFont;
            }
            if(I2.Loc.LocalizationManager.CurrentLanguage == "Japanese")
            {
                if (text.font != LocManager.Instance.JapaneseFont)
                    text.font = LocManager.Instance.JapaneseFont;
            }
            if(I2.Loc.LocalizationManager.CurrentLanguage == "ChineseTraditional")
            {
                if (text.font != LocManager.Instance.ChineseTraditional)
                    text.font = LocManager.Instance.ChineseTraditional;
            }
            if(I2.Loc.LocalizationManager.CurrentLanguage == "ChineseSimplified")
            {
                if (text.font != LocManager.Instance.ChineseSimplified)
                    text.font = LocManager.Instance.ChineseSimplified;
            }
            // This runs for every non-numeric text, even when the current language matched none of
            // the checks above.
            LocManager.Instance.CheckFontStyle(text, tempMat);
        }
    }

    IEnumerator DestroyFloater(){
        tk2dSlicedSprite floaterBg = gameObject.transform.Find("bg").GetComponent<tk2dSlicedSprite>();
        TMP_Text displayText = gameObject.GetComponent<TMP_Text>();
        
        // The background and text both start fully transparent, so the colour tweens below fade
        // them in from zero alpha.
        floaterBg.color = new Color(floaterBg.color.r, floaterBg.color.g, floaterBg.color.b, 0);
        displayText.color= new Color(displayText.color.r, displayText.color.g, displayText.color.b, 0);

        displayText.text = floaterText;
        UpdateDisplayTextFont(displayText);


        //Need to calculate the floater size by running vector2 size = displayText.GetPreferredValues(text).
        //The width value will determine if it will be wider than the floater bg (which has default width of 212).
        //If so, then we need to resize the floater bg to fit the floater text size (less padding).
        Vector2 size = displayText.GetPreferredValues(floaterText);
        // The text is sorted one above the background so it draws on top of it.
        floaterBg.SortingOrder = layer;
        displayText.GetComponent<MeshRenderer>().sortingOrder = layer + 1;

        // Sub-meshes that TextMeshPro creates as children need the same sorting order as the main
        // text, or their glyphs would render at a different layer.
        foreach(Transform item in displayText.transform)
            if(item.GetComponent<TMP_SubMesh>()){
                item.GetComponent<TMP_SubMesh>().renderer.sortingOrder = layer + 1;
                
            }
        float width = 0;
        // The width is the preferred text width plus 134, with a minimum of 212. A text 50 wide
        // gives 184, which is raised to 212; a text 150 wide gives 284.
        if(size.x + 134 < 212)
            width = 212;
        else
            width = size.x + 134;
        floaterBg.dimensions = new Vector2(width, floaterBg.dimensions.y);


        // Starting at a tenth of full size makes the 0.5 second scale-up to 1.05 read as a pop.
        gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

        ////upscale the floater
        iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.localPosition.y + 10, "islocal", true, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.05f, "y", 1.05f, "z", 1.05f, "islocal", true, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack));
        Holoville.HOTween.HOTween.To(displayText, 0.3f, new Holoville.HOTween.TweenParms().Prop("color", new Color(displayText.color.r, displayText.color.g, displayText.color.b, 1)));
        
        Holoville.HOTween.HOTween.To(floaterBg, 0.3f, new Holoville.HOTween.TweenParms().Prop("color", new Color(floaterBg.color.r, floaterBg.color.g, floaterBg.color.b, 1)));
        
        // The label holds for a random 0.75 to 0.95 seconds before it starts to drift.
        yield return new WaitForSeconds(Random.Range(0.75f,0.95f));
        //move floater
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "z", 0.9f, "islocal", true, "time", 2f, "easeType", iTween.EaseType.easeInCirc));
        // It sinks 50 units over 2 seconds while shrinking to 0.9. The fade starts 1 second in, so
        // the motion ends as the fade does.
        iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.localPosition.y - 50, "islocal", true, "time", 2f, "easeType", iTween.EaseType.easeInCirc));
        yield return new WaitForSeconds(1);
        //fade away
        Holoville.HOTween.HOTween.To(displayText, 1f, new Holoville.HOTween.TweenParms().Prop("color", new Color(displayText.color.r, displayText.color.g, displayText.color.b, 0)));
        Holoville.HOTween.HOTween.To(floaterBg, 1f, new Holoville.HOTween.TweenParms().Prop("color", new Color(floaterBg.color.r, floaterBg.color.g, floaterBg.color.b, 0)));
        // The wait is slightly longer than the 1 second fade, so the label is fully invisible
        // before cleanup.
        yield return new WaitForSeconds(1.2f);

        // Resetting the font and material keeps a reused pooled instance from carrying over a
        // language font.
        if(displayText.font != standardFont)
        {
            displayText.font = standardFont;
            displayText.material = standardMat;
        }
        // When pool is set, the object is despawned into the pool named "Pool"; otherwise it is
        // destroyed.
        if(pool != null)
            PathologicalGames.PoolManager.Pools["Pool"].Despawn(gameObject.transform, PathologicalGames.PoolManager.Pools["Pool"].transform);
        else
            Destroy(gameObject);
    }
}
