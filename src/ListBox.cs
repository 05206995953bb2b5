using System.Collections.Generic;

namespace branenor.CityAdvisor
{
    /// <summary>
    /// The program's list of stations and maps: each row is a ListBoxItem, shown by its value.
    /// A tap on a row selects it and raises SelectedIndexChanged.
    /// </summary>
    public class ListBox : System.Windows.Forms.ListBox
    {
        public ListBox()
        {
            this.BackColor = System.Drawing.Color.White;
        }

        public void AddItem(short key, string value, short tag)
        {
            this.Items.Add(new ListBoxItem(key, value, tag));
        }

        public void ClearItem()
        {
            this.Items.Clear();
        }

        public void RemoveItem(ListBoxItem item)
        {
            this.Items.Remove(item);
        }

        /// <summary>
        /// The selected item, or null.
        /// </summary>
        public new ListBoxItem SelectedItem()
        {
            return (ListBoxItem)base.SelectedItem;
        }

        /// <summary>
        /// Setting it moves the selection; -1 selects nothing, and an index past either end is
        /// ignored.
        /// </summary>
        public new int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set
            {
                if (value >= -1 && value < this.Items.Count)
                    base.SelectedIndex = value;
            }
        }

        /// <summary>
        /// The keys of all items, in list order.
        /// </summary>
        public List<short> GetItemsKey()
        {
            List<short> keys = new List<short>();
            foreach (ListBoxItem item in this.Items)
                keys.Add(item.Key);
            return keys;
        }
    }

    public class ListBoxItem
    {
        public short Key;
        public string Value;
        public short Tag;

        public ListBoxItem(short key, string value, short tag)
        {
            this.Key = key;
            this.Value = value;
            this.Tag = tag;
        }

        public override string ToString()
        {
            return this.Value;
        }
    }

    /// <summary>
    /// The tourist sites of a map, shown by name. A map read from XML has no sites, and the list
    /// is then empty.
    /// </summary>
    public class TouristListBox : System.Windows.Forms.ListBox
    {
        private TouristSite[] sites;

        public TouristListBox(TouristSite[] sites)
        {
            this.sites = sites ?? new TouristSite[0];
            foreach (TouristSite site in this.sites)
                this.Items.Add(site.SiteName);
        }

        /// <summary>
        /// A pick opens the site's details as a dialog, so the list lets go of the mouse first.
        /// </summary>
        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            this.Capture = false;
            base.OnSelectedIndexChanged(e);
        }

        /// <summary>
        /// The selected site, or null.
        /// </summary>
        public new TouristSite SelectedItem()
        {
            return this.SelectedIndex < 0 ? null : this.sites[this.SelectedIndex];
        }
    }
}
