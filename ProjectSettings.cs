/*
 * Holds project metadata as private fields behind plain get and set pairs, with no validation,
 * defaults or links between fields. Every setter stores its argument unchanged, null included, and
 * every getter returns the stored value.
 */
using System;

internal sealed class ProjectSettings
{
    private ApplicationKind m_eScene;
    private string m_sCaption;
    private string m_sSubtitle;
    private string m_sSummary;
    private bool m_bEnabled;
    private LayoutInfo m_Layout;
    /// <summary>
    /// Kept separately from m_bEnabled; no member here derives one flag from the other.
    /// </summary>
    private bool m_bVisible;
    private Version m_version;
    /// <summary>
    /// m_sNote and m_sComment are separate fields with separate accessors; nothing here combines
    /// them.
    /// </summary>
    private string m_sNote;
    private string m_sComment;
    private string m_sOwner;
    private string m_sLocation;
    private string m_sTag;
    private string m_sCategory;

    /// <summary>
    /// Leaves every field at its default: the strings and the version are null, both flags are
    /// false, and the scene and layout hold their type defaults.
    /// </summary>
    public ProjectSettings()
    {
    }

    public ApplicationKind GetScene()
    {
        return m_eScene;
    }

    public void SetScene(ApplicationKind eScene)
    {
        m_eScene = eScene;
    }

    public string GetCaption()
    {
        return m_sCaption;
    }

    public void SetCaption(string sCaption)
    {
        m_sCaption = sCaption;
    }

    public string GetSubtitle()
    {
        return m_sSubtitle;
    }

    public void SetSubtitle(string sSubtitle)
    {
        m_sSubtitle = sSubtitle;
    }

    public string GetSummary()
    {
        return m_sSummary;
    }

    public void SetSummary(string sSummary)
    {
        m_sSummary = sSummary;
    }

    public bool GetEnabled()
    {
        return m_bEnabled;
    }

    public void SetEnabled(bool bEnabled)
    {
        m_bEnabled = bEnabled;
    }

    public LayoutInfo GetLayout()
    {
        return m_Layout;
    }

    public void SetLayout(LayoutInfo layout)
    {
        m_Layout = layout;
    }

    public bool GetVisible()
    {
        return m_bVisible;
    }

    public void SetVisible(bool bVisible)
    {
        m_bVisible = bVisible;
    }

    public Version GetVersion()
    {
        return m_version;
    }

    /// <summary>
    /// Stored as given; null is accepted, and GetVersion then returns null.
    /// </summary>
    public void SetVersion(Version version)
    {
        m_version = version;
    }

    public string GetNote()
    {
        return m_sNote;
    }

    public void SetNote(string sNote)
    {
        m_sNote = sNote;
    }

    public string GetComment()
    {
        return m_sComment;
    }

    public void SetComment(string sComment)
    {
        m_sComment = sComment;
    }

    public string GetOwner()
    {
        return m_sOwner;
    }

    public void SetOwner(string sOwner)
    {
        m_sOwner = sOwner;
    }

    public string GetLocation()
    {
        return m_sLocation;
    }

    public void SetLocation(string sLocation)
    {
        m_sLocation = sLocation;
    }

    public string GetTag()
    {
        return m_sTag;
    }

    public void SetTag(string sTag)
    {
        m_sTag = sTag;
    }

    public string GetCategory()
    {
        return m_sCategory;
    }

    /// <summary>
    /// Like the other setters, it does not trim or check the text.
    /// </summary>
    public void SetCategory(string sCategory)
    {
        m_sCategory = sCategory;
    }
}
