using System;
using System.IO;

/// <summary>
/// Pages live at indexes 1 to the page count; index 0 is never filled. The array has a fixed 64000
/// slots unless Grow enlarges it.
/// </summary>
public sealed class PageStore
{
    private Page[] m_colPresets;
    private UInt16 m_uiTotalPresets;

    //! Initializes the object and creates empty page list
    public PageStore()
    {
        Initialize();
    }

    //! List initialization, with empty memory allocation
    private void Initialize()
    {
        //make the list element as big as needed, instead of using a class list that will need to reallocate memory as it grows
        m_colPresets = new Page[64000];
        // A default 128 by 8 page goes into slot 1 and the count is then reset to 0. The slot
        // holds a page that is not counted, and the next AddPage replaces it.
        Page NewPreset = new Page(128, 8);
        AddPage(NewPreset);
        m_uiTotalPresets = 0;
    }

    //! Returns the next available (free) page number
    public UInt16 PeekNextIndex()
    {
        // Numbering starts at 1, so with 3 pages stored this returns 4.
        return (UInt16)(m_uiTotalPresets + 1);
    }

    //! Returns the number of pages stored
    public UInt16 GetPageCount()
    {
        if (m_uiTotalPresets > 64000)
        {
            m_uiTotalPresets = 0;
        }

        return m_uiTotalPresets;
    }

    //! Gets a page at a certain position on the list.
    public Page GetPage(UInt16 uiPresetID)
    {
        // ID 0 passes this check, but slot 0 is never filled, so it also yields null.
        if (uiPresetID <= m_uiTotalPresets)
        {
            return m_colPresets[uiPresetID];
        }
        return null;
    }

    //! Confirms that there's no more room to add pages.
    public bool IsFull()
    {
        return (m_uiTotalPresets >= Math.Min(64000, m_colPresets.Length - 1));
    }

    //! Adds a new page to the list of available pages
    public void AddPage(Page Preset)
    {
        if (IsFull())
        {
            return;
        }

        // The count is raised before the store, which keeps pages at 1 to count.
        m_uiTotalPresets += 1;
        m_colPresets[m_uiTotalPresets] = Preset;
    }

    //! Increases the maximum number for the pages
    public void Grow(int NewSize)
    {
        //We use a long array to avoid frequent allocation of memory
        Array.Resize(ref m_colPresets, m_colPresets.Length + NewSize);
    }

    //! Deletes all available pages and keep the default page only
    internal void ClearAll()
    {
        Array.Clear(m_colPresets, 0, m_colPresets.Length);
        Initialize();
        GC.Collect();
    }

    //! Returns the file identifier in the current format
    private string GetBinaryFileID()
    {
        string sBinFileId = ResourceStrings.GetString(23496001);
        // Format number 2 is appended to the base identifier. Load accepts only this identifier or
        // the legacy one.
        byte iFormat = (byte)2;

        return sBinFileId + iFormat.ToString(ResourceStrings.GetString(23382286));
    }

    //! Returns the legacy file identifier, for file read purposes only.
    private string GetLegacyExplorerBinaryFileID()
    {
        return ResourceStrings.GetString(23495950);
    }

    //! General purpose function to load binary file when user selects it. File extension does not matter.
    //! Returns false if the file is not in a known format.
    public bool Load(string sFileName)
    {
        using (FileStream fs = new FileStream(sFileName, FileMode.Open, FileAccess.Read))
        using (BinaryReader reader = new BinaryReader(fs))
        {
            string sFileID = reader.ReadString();
            if (sFileID != GetBinaryFileID() && sFileID != GetLegacyExplorerBinaryFileID())
            {
                return false;
            }

            UInt16 i;
            Page Preset;

            // Cleared only after the identifier check, so an unrecognised file leaves the current
            // pages untouched.
            ClearAll();    //cleanup what we have now;

            m_uiTotalPresets = reader.ReadUInt16();
            for (i = 1; i <= m_uiTotalPresets; i++)
            {
                // Save writes a page number here. It is skipped, because the position comes from
                // the read order.
                reader.ReadUInt16();
                Preset = new Page(128, 8);
                m_colPresets[i] = Preset;

                // Legacy files hold no date or flags, only the memory map. Their pages get the
                // fixed date below.
                if (sFileID == GetLegacyExplorerBinaryFileID())
                {
                    Preset.SetDate(new DateTime(2000, 1, 1));
                }
                else
                {
                    int iStrLength = reader.ReadInt32();
                    string sDateTime = reader.ReadString();
                    // SetDate is called only when the separate Int32 length matches the string and
                    // is non-zero. Otherwise no date is set.
                    if (sDateTime.Length == iStrLength && iStrLength > 0)
                    {
                        Preset.SetDate(DateTime.Parse(sDateTime));
                    }
                    Preset.SetFlags((DeviceController.DeviceModel)reader.ReadByte());
                }

                //Read the memory map of the page
                for (int x = 0; x < 8; x++)
                {
                    // Each page is 8 blocks of 128 bytes, 1024 in all, in the same order Save
                    // writes. For example, x = 2, y = 5 lands at index 261.
                    for (int y = 0; y < 128; y++)
                    {
                        byte pixelValue = reader.ReadByte();
                        Preset.m_ucMemMap[y + 128 * x] = pixelValue;
                    }
                }
            }
        }

        return true;
    }

    public bool Save(string sFileName)
    {
        // Nothing is written when there are no pages, so an existing file stays as it is.
        // Otherwise FileMode.Create overwrites it.
        if (m_uiTotalPresets <= 0)
        {
            return false;
        }

        using (FileStream fs = new FileStream(sFileName, FileMode.Create))
        using (BinaryWriter writer = new BinaryWriter(fs))
        {
            writer.Write(GetBinaryFileID());
            writer.Write(m_uiTotalPresets);

            for (UInt16 i = 1; i <= m_uiTotalPresets; i++)
            {
                writer.Write(i);
                string sDateTime = GetPage(i).GetDate().ToString(ResourceStrings.GetString(23496116));
                // An Int32 length goes before the string, which also carries its own length
                // prefix. Load compares the two.
                writer.Write(sDateTime.Length);
                writer.Write(sDateTime);
                writer.Write((byte)GetPage(i).GetFlags());

                for (int x = 0; x < 8; x++)
                {
                    for (int y = 0; y < 128; y++)
                    {
                        byte pixelValue = GetPage(i).GetMemMapValue(y + 128 * x);
                        writer.Write(pixelValue);
                    }
                }
            }
        }
        return true;
    }
}
