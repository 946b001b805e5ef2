/*
 * Plain data holder for one tutorial page and the trigger of the page after it.
 */
using UnityEngine;

public class Tutorial
{
    public string pref;
    public string title;
    public string description;
    public TutorialTrigger nextPage;
    
    /// <summary>
    /// When no next page is passed, nextPage is TutorialTrigger.Invalid.
    /// </summary>
    public Tutorial(string thePref, string theTitle, string theDesc, TutorialTrigger theNextPage = TutorialTrigger.Invalid)
    {
        this.pref = thePref;
        this.title = theTitle;
        this.description = theDesc;
        this.nextPage = theNextPage;
    }
}
