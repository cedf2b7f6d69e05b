// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;

namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// Keeps a window's position and size under a key of the user configuration: restores them when the
    /// window is loaded (kept inside the given bounds) and stores them when it closes.
    /// </summary>
    public class CyPersistFormProps : ICyPersistFormProps
    {
        public enum PersistType
        {
            Default,
            CenterParent,
            CascadeAboveParent,
        }

        private readonly Form m_form;
        private readonly Rectangle m_limits;
        private readonly string m_key;

        public CyPersistFormProps(Form form, PersistType persistType, Form parent, Rectangle limits, bool persistSize, string key)
        {
            m_form = form;
            m_limits = limits;
            m_key = key;
            Type = persistType;
            form.Load += OnLoad;
            form.FormClosed += OnClosed;
        }

        public PersistType Type { get; }

        public CyFormProps FormProps
        {
            get
            {
                return new CyFormProps
                {
                    Bounds = m_form.WindowState == FormWindowState.Normal ? m_form.Bounds : m_form.RestoreBounds,
                    WindowState = m_form.WindowState,
                    Visible = m_form.Visible,
                };
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                Rectangle bounds = value.Bounds;
                if (!m_limits.IsEmpty && !m_limits.IntersectsWith(bounds))
                {
                    bounds.Location = m_limits.Location;
                }
                m_form.Bounds = bounds;
                m_form.WindowState = value.WindowState;
            }
        }

        public void OnInvisibleRecreation()
        {
            m_form.Visible = false;
        }

        private CyConfigCategory Category
        {
            get { return string.IsNullOrEmpty(m_key) ? null : GlobalConfig.UserConfig.Categories["FormProps", true]; }
        }

        private void OnLoad(object sender, EventArgs e)
        {
            CyConfigCategory category = Category;
            string value = category != null ? category.GetValue<string>(m_key, null) : null;
            string[] parts = value != null ? value.Split(';') : new string[0];
            if (parts.Length != 5)
            {
                return;
            }
            var values = Array.ConvertAll(parts, p => int.Parse(p, CultureInfo.InvariantCulture));
            FormProps = new CyFormProps { Bounds = new Rectangle(values[0], values[1], values[2], values[3]), WindowState = (FormWindowState)values[4] };
        }

        private void OnClosed(object sender, FormClosedEventArgs e)
        {
            CyConfigCategory category = Category;
            if (category == null)
            {
                return;
            }
            CyFormProps props = FormProps;
            category.SetValue(m_key, string.Format(CultureInfo.InvariantCulture, "{0};{1};{2};{3};{4}", props.Bounds.X, props.Bounds.Y, props.Bounds.Width, props.Bounds.Height, (int)props.WindowState));
        }
    }
}
