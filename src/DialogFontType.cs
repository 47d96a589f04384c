/*
 * Wraps a GUIE_DialogFont so that its font, colour, help-button and effects settings can be read
 * and set through properties. Each property passes straight through to the wrapped control. The
 * same control is also handed to the ControlType base.
 */
namespace guie
{   
	/// <summary>
	/// DialogFontType - Dialog Font controller class
	/// </summary>
	public class DialogFontType : ControlType
    {
        /// <summary>
        /// Holds the same object given to the base constructor, typed as GUIE_DialogFont so the
        /// properties below can reach its font-dialog members directly.
        /// </summary>
        private GUIE_DialogFont ctrl;
        public DialogFontType(GUIE_DialogFont ctrl)
            : base(ctrl)
        {
            this.ctrl = ctrl;
        }


        public System.Drawing.Font SelectedFont
        {
            get
            {
                return this.ctrl.SelectedFont;
            }
            set
            {
                this.ctrl.SelectedFont = value;
            }
        }

        public bool ShowHelp
        {
            get
            {
                return this.ctrl.ShowHelp;
            }
            set
            {
                this.ctrl.ShowHelp = value;
            }
        }

        public bool ShowEffects
        {
            get
            {
                return this.ctrl.ShowEffects;
            }
            set
            {
                this.ctrl.ShowEffects = value;
            }
        }

        public System.Drawing.Color Color
        {
            get
            {
                return this.ctrl.Color;
            }
            set
            {
                this.ctrl.Color = value;
            }
        }
    }
}
