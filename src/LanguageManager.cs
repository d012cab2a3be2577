/*
 * Sets each localized UI element to a Chinese or an English version, chosen from the device's
 * system language. The elements are a fixed set of images plus three share-screen labels. Start
 * calls one helper per element in a fixed order. Each helper reads Application.systemLanguage
 * itself, compares its enum name against "ChineseSimplified" and "Chinese", and assigns either the
 * CN or the EN asset from the paired Inspector fields. The choice is made only while Start runs,
 * so a language change after startup is not picked up until the component starts again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every target and asset is a public field set in the Inspector, and no field is checked for null.
/// If a field a helper touches is unassigned, or a target has no Image component, that helper
/// throws at its first assignment.
/// </summary>
public class LanguageManager : MonoBehaviour {
    /// <summary>
    /// Target objects whose Image sprite is replaced. Each one passed to a helper must carry an
    /// Image component, because GetComponent&lt;Image&gt;() is dereferenced without a check.
    /// </summary>
    public GameObject titlelogo;
    public GameObject startbutton;
    public GameObject shopbutton;
    public GameObject playbutton;
    public GameObject homebutton;
    public GameObject buttonok;
    public GameObject onemorechancebutton;
    public GameObject getcoin;
    public GameObject leave;
    public GameObject plaubutton;
    public GameObject image1;
    public GameObject helpbutton;
    public GameObject fuhuobutton;
    public GameObject zantingbutton;
    public GameObject pinglunbutton;
    public GameObject selectball;
    public GameObject getcoinbutton;
    public GameObject getcoinbuttonok;
    public GameObject internetbutton;
    public GameObject internetbuttonok;
    public GameObject q1;
    public GameObject q2;
    public GameObject q3;
    public GameObject q4;
    public GameObject q5;
    public GameObject q6;
    public GameObject q7;
    public GameObject q8;
    public GameObject q9;
    public GameObject q10;
    public GameObject q11;
    public GameObject q12;
    public GameObject q13;
    public GameObject q14;
    public GameObject q15;
    public GameObject q16;
    /// <summary>
    /// Share screen elements: the button and title take sprites, while the three Text labels take
    /// strings from the CN/EN string pairs below.
    /// </summary>
    public GameObject shareButton;
    public GameObject shareUITitle;
    public Text shareUIScoreText;
    public Text shareUIMaxScoreText;
    public Text shareUIQRCodeText;
    /// <summary>
    /// String pairs, one per share label, copied into the labels by LanguageOfTexts. An unset
    /// string assigns an empty label rather than leaving the existing text.
    /// </summary>
    public string ENShareUIScoreText;
    public string CNShareUIScoreText;
    public string ENShareUIMaxScoreText;
    public string CNShareUIMaxScoreText;
    public string ENShareUIQRCodeText;
    public string CNShareUIQRCodeText;

    /// <summary>
    /// Chinese sprites, one per target. CNtitlelogo is used twice, for the title logo and for the
    /// share screen title.
    /// </summary>
    public Sprite CNtitlelogo;
    public Sprite CNstartbutton;
    public Sprite CNshopbutton;
    public Sprite CNplaybutton;
    public Sprite CNhomebutton;
    public Sprite CNbuttonok;
    public Sprite CNonemorechancebutton;
    public Sprite CNgetcoin;
    public Sprite CNleave;
    public Sprite CNplaubutton;
    public Sprite CNimage1;
    public Sprite CNhelpbutton;
    public Sprite CNfuhuobutton;
    public Sprite CNzantingbutton;
    public Sprite CNpinglunbutton;
    public Sprite CNselectball;
    public Sprite CNgetcoinbutton;
    public Sprite CNgetcoinbuttonok;
    public Sprite CNinternetbutton;
    public Sprite CNShareButton;

    /// <summary>
    /// English sprites, used whenever the system language is anything other than the two Chinese
    /// enum names.
    /// </summary>
    public Sprite ENtitlelogo;
    public Sprite ENstartbutton;
    public Sprite ENshopbutton;
    public Sprite ENplaybutton;
    public Sprite ENhomebutton;
    public Sprite ENbuttonok;
    public Sprite ENonemorechancebutton;
    public Sprite ENgetcoin;
    public Sprite ENleave;
    public Sprite ENplaubutton;
    public Sprite ENimage1;
    public Sprite ENhelpbutton;
    public Sprite ENfuhuobutton;
    public Sprite ENzantingbutton;
    public Sprite ENpinglunbutton;
    public Sprite ENselectball;
    public Sprite ENgetcoinbutton;
    public Sprite ENgetcoinbuttonok;
    public Sprite ENinternetbutton;
    public Sprite ENShareButton;
    // Use this for initialization

    void Start () {
        // Each helper runs to completion before the next starts. An exception in one, such as an
        // unassigned target, ends Start there, and every element after it keeps its scene default.
        LanguageOfTitlelogo();
        LanguageOfstartbutton();
        LanguageOfshopbutton();
        LanguageOfplaybutton();
        LanguageOfhomebutton();
        LanguageOfbuttonok();
        LanguageOfonemorechancebutton();
        LanguageOfgetcoin();
        LanguageOfleave();
        LanguageOfplaubutton();
        LanguageOfimage1();
        LanguageOfhelpbutton();
        LanguageOffuhuobutton();
        LanguageOfzantingbutton();
        LanguageOfpinglunbutton();
        LanguageOfselectball();
        LanguageOfgetcoinbutton();
        // The share screen button and title are handled like the other images. The three share
        // labels follow in LanguageOfTexts.
        LanguageOfShareButton();
        LanguageOfShareUITitle();
        // The text labels are set last, so they depend on every sprite assignment above having
        // succeeded.
        LanguageOfTexts();
    }
	
	// Update is called once per frame
	void Update () {

    }

    /// <summary>
    /// Writes the three share-screen label strings. It uses the same language test as the sprite
    /// helpers, so the text and the images always agree on one language.
    /// </summary>
    void LanguageOfTexts() {
        // The test compares the enum's name. SystemLanguage.ChineseTraditional matches neither
        // string, so, for example, a Traditional Chinese device gets the EN strings.
        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese") {
            shareUIScoreText.text = CNShareUIScoreText;
            shareUIMaxScoreText.text = CNShareUIMaxScoreText;
            shareUIQRCodeText.text = CNShareUIQRCodeText;
        } else {
            shareUIScoreText.text = ENShareUIScoreText;
            shareUIMaxScoreText.text = ENShareUIMaxScoreText;
            shareUIQRCodeText.text = ENShareUIQRCodeText;
        }
    }
    /// <summary>
    /// The share screen title has no sprite pair of its own and reuses the title logo sprites. It
    /// always matches titlelogo.
    /// </summary>
    void LanguageOfShareUITitle() {

        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese") {
            shareUITitle.GetComponent<Image>().sprite = CNtitlelogo;
        } else {
            shareUITitle.GetComponent<Image>().sprite = ENtitlelogo;
        }
    }
	/// <summary>
	/// Chooses the share button's sprite from CNShareButton or ENShareButton.
	/// </summary>
	void LanguageOfShareButton()
	{
		if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
		{
            shareButton.GetComponent<Image>().sprite = CNShareButton;
		}
		else
		{
            shareButton.GetComponent<Image>().sprite = ENShareButton;
        }
	}
	/// <summary>
	/// The main title logo. The same sprite pair is assigned to shareUITitle in
	/// LanguageOfShareUITitle.
	/// </summary>
	void LanguageOfTitlelogo () {

		if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
		{
            titlelogo.GetComponent<Image>().sprite = CNtitlelogo;
		}
		else
		{
            titlelogo.GetComponent<Image>().sprite = ENtitlelogo;
		}
	}

    /// <summary>
    /// The helpers from here down all follow one pattern: test the language, then assign the CN or
    /// EN sprite to one target's Image. A new element is added with a target field, two sprite
    /// fields, a helper like this one and a call in Start.
    /// </summary>
    void LanguageOfstartbutton () {

        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
        {
            startbutton.GetComponent<Image>().sprite = CNstartbutton;
        }
        else
        {
            startbutton.GetComponent<Image>().sprite = ENstartbutton;
        }
    }

    void LanguageOfshopbutton () {

        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
        {
            shopbutton.GetComponent<Image>().sprite = CNshopbutton;
        }
        else
        {
            shopbutton.GetComponent<Image>().sprite = ENshopbutton;
        }
    }
    void LanguageOfplaybutton()
    {
        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
        {
            playbutton.GetComponent<Image>().sprite = CNplaybutton;
        }
        else
        {
            playbutton.GetComponent<Image>().sprite = ENplaybutton;
        }
    }

    void LanguageOfhomebutton()
    {

        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
        {
            homebutton.GetComponent<Image>().sprite = CNhomebutton;
        }
        else
        {
            homebutton.GetComponent<Image>().sprite = ENhomebutton;
        }
    }

    void LanguageOfbuttonok()
    {

        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
        {
            buttonok.GetComponent<Image>().sprite = CNbuttonok;
        }
        else
        {
            buttonok.GetComponent<Image>().sprite = ENbuttonok;
        }
    }

    /// <summary>
    /// Chooses between the CN and EN sprite for onemorechancebutton. Like every helper, it does not
    /// touch the target's active state, so hidden objects are localized too.
    /// </summary>
    void LanguageOfonemorechancebutton()
    {

        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
        {
            onemorechancebutton.GetComponent<Image>().sprite = CNonemorechancebutton;
        }
        else
        {
            onemorechancebutton.GetComponent<Image>().sprite = ENonemorechancebutton;
        }
    }

    void LanguageOfgetcoin()
    {

        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
        {
            getcoin.GetComponent<Image>().sprite = CNgetcoin;
        }
        else
        {
            getcoin.GetComponent<Image>().sprite = ENgetcoin;
        }
    }

    void LanguageOfleave()
    {

        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
        {
            leave.GetComponent<Image>().sprite = CNleave;
        }
        else
        {
            leave.GetComponent<Image>().sprite = ENleave;
        }
    }

    void LanguageOfplaubutton()
    {

        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
        {
            plaubutton.GetComponent<Image>().sprite = CNplaubutton;
        }
        else
        {
            plaubutton.GetComponent<Image>().sprite = ENplaubutton;
        }
    }

    void LanguageOfimage1()
    {

        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
        {
            image1.GetComponent<Image>().sprite = CNimage1;
        }
        else
        {
            image1.GetComponent<Image>().sprite = ENimage1;
        }
    }

    void LanguageOfhelpbutton()
    {

        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
        {
            helpbutton.GetComponent<Image>().sprite = CNhelpbutton;
        }
        else
        {
            helpbutton.GetComponent<Image>().sprite = ENhelpbutton;
        }
    }

    /// <summary>
    /// Sets the fuhuobutton image. The field names are used as they stand in the Inspector.
    /// </summary>
    void LanguageOffuhuobutton()
    {

        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
        {
            fuhuobutton.GetComponent<Image>().sprite = CNfuhuobutton;
        }
        else
        {
            fuhuobutton.GetComponent<Image>().sprite = ENfuhuobutton;
        }
    }

    /// <summary>
    /// Sets the zantingbutton image from CNzantingbutton or ENzantingbutton.
    /// </summary>
    void LanguageOfzantingbutton()
    {

        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
        {
            zantingbutton.GetComponent<Image>().sprite = CNzantingbutton;
        }
        else
        {
            zantingbutton.GetComponent<Image>().sprite = ENzantingbutton;
        }
    }

    /// <summary>
    /// Sets the pinglunbutton image from its CN or EN sprite.
    /// </summary>
    void LanguageOfpinglunbutton()
    {

        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
        {
            pinglunbutton.GetComponent<Image>().sprite = CNpinglunbutton;
        }
        else
        {
            pinglunbutton.GetComponent<Image>().sprite = ENpinglunbutton;
        }
    }

    /// <summary>
    /// Sets the selectball image from CNselectball or ENselectball.
    /// </summary>
    void LanguageOfselectball()
    {

        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
        {
            selectball.GetComponent<Image>().sprite = CNselectball;
        }
        else
        {
            selectball.GetComponent<Image>().sprite = ENselectball;
        }
    }

    /// <summary>
    /// Handles four targets in one language test: the two coin images and the two internet images.
    /// All four must be assigned, or the helper stops partway and leaves the rest unchanged.
    /// </summary>
    void LanguageOfgetcoinbutton()
    {

        if (Application.systemLanguage.ToString() == "ChineseSimplified" || Application.systemLanguage.ToString() == "Chinese")
        {
            getcoinbutton.GetComponent<Image>().sprite = CNgetcoinbutton;
            getcoinbuttonok.GetComponent<Image>().sprite = CNgetcoinbuttonok;
            internetbutton.GetComponent<Image>().sprite = CNinternetbutton;
            // internetbuttonok takes the same getcoinbuttonok sprite as getcoinbuttonok, since no
            // internetbuttonok sprite field exists. Both OK images therefore always look the same.
            internetbuttonok.GetComponent<Image>().sprite = CNgetcoinbuttonok;
        }
        else
        {
            getcoinbutton.GetComponent<Image>().sprite = ENgetcoinbutton;
            getcoinbuttonok.GetComponent<Image>().sprite = ENgetcoinbuttonok;
            internetbutton.GetComponent<Image>().sprite = ENinternetbutton;
            // The English branch mirrors the Chinese one, so internetbuttonok again shares
            // ENgetcoinbuttonok with getcoinbuttonok.
            internetbuttonok.GetComponent<Image>().sprite = ENgetcoinbuttonok;
        }
    }

}
