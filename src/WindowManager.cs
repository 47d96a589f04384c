/*
 * Keeps one WindowStruct per design window and routes each guiForm's mouse and drag-and-drop
 * events to it. AddWindow builds a panel, a guiForm, a ControlManager, a guiFormType wrapper and a
 * TimeTravel object, and wires the host's delegates into them. It then gives the window a random
 * string id and hands the panel to the host through AddWindowToGUI. Form events find their window
 * by comparing the sender with each stored guiform. The public methods find it by id, or take the
 * WindowStruct directly, and pass the work to its ControlManager or to the single GUIMLHandler.
 * The delegate fields need to be set before AddWindow, because it copies their current values into
 * each new window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

///Includes custom datatypes
using ToolboxControl;
///experuse local namespace
using MagicLocalLibrary;

namespace guie
{
    public class PanelStruct
    {
        public string filename;
        public string id;
        public bool changed;
        public Panel panel;
        public string name;
    }

    /// <summary>
    /// Holds everything for one edited window. The guiform, the ControlManager, the traveler and
    /// the props wrapper all refer to the same form.
    /// </summary>
    public class WindowStruct
    {
        public string id;
        public guiForm guiform;
        public ArrayList squares;
        public PictureBox pbSqr;
        public ControlManager control_manager;
        public guiFormType props;
        public TimeTravel traveler;
    }

	/**
	 * Arranges interaction between GUI form and GUI properties.
	 */
	public class WindowManager
	{
        /// <summary>
        /// The host receives each new panel and its id through this delegate. It is invoked without
        /// a null check at the end of AddWindow.
        /// </summary>
        public delegate void DAddWindowToGUI(Panel panel, string id);
        public DAddWindowToGUI AddWindowToGUI;
        /// <summary>
        /// These delegates are copied into each ControlManager and TimeTravel when AddWindow runs,
        /// so reassigning them afterwards does not reach windows that already exist.
        /// </summary>
        public ControlManager.DAddCtrl AddCtrl;
        public ControlManager.DDelCtrl DelCtrl;
        public ControlManager.DSelectCtrl SelectCtrl;
        public TimeTravel.DAddRedo AddRedo;
        public TimeTravel.DAddUndo AddUndo;
        public delegate void DMarkChange();
        public DMarkChange MarkChange;
        public delegate void DDropControl(string controlType, Point dropPos);
        public ControlManager.DMarkMousePosition MarkMousePosition;
        public DDropControl DropControl;

        /// <summary>
        /// Holds WindowStruct entries in creation order. Both lookups scan it linearly.
        /// </summary>
        public ArrayList windows = new ArrayList();
        /// <summary>
        /// One handler is shared by every window. Each call passes it the objects of the window in
        /// question.
        /// </summary>
        private GUIMLHandler guiml_manager;
        /// <summary>
        /// A single flag for all windows, set by MouseDown inside the resize zone and cleared by
        /// MouseUp.
        /// </summary>
        private bool do_drag = false;
        private PropertyGrid propertyGrid;
        private Settings settings;
        private Random rand = new Random();

		//----Constructor----

         /**
         * Creates WindowManager and GUIMLHandler instance.
         * @param settings Application settings
         * @param propGrid Property grid showing the selected object
         */
        public WindowManager(Settings settings, PropertyGrid propGrid)
        {
            this.settings = settings;
            propertyGrid = propGrid;

            guiml_manager = new GUIMLHandler();
        }

        /// <summary>
        /// Matches by reference against each stored guiform and throws NotFoundException when none
        /// matches. The event handlers catch this and return, so events from a form that is not in
        /// windows, for instance after RemoveWindow, are ignored.
        /// </summary>
        public WindowStruct GetWindowStruct(object guiform)
        {
            guiForm db_guiform = (guiForm) guiform;
            foreach (WindowStruct wstruct in windows)
            {
                if (wstruct.guiform == db_guiform)
                {
                    return wstruct;
                }
            }

            throw new NotFoundException();
        }

        /// <summary>
        /// Unlike the object overload, a missing id does not throw. It yields a fresh WindowStruct
        /// whose fields are all null.
        /// </summary>
        public WindowStruct GetWindowStruct(String id)
        {
            foreach (WindowStruct wstruct in windows)
            {
                if (wstruct.id == id)
                {
                    return wstruct;
                }
            }

            return new WindowStruct();
        }

        /// <summary>
        /// Reads the MarkChange field when it is called, not when it is wired up. A MarkChange
        /// assigned later therefore still reaches existing ControlManagers.
        /// </summary>
        private void MyMarkChange()
        {
            MarkChange();
        }

        //---GUI MOUSE EVENTS
        private void guiform_MouseLeave(object sender, EventArgs e)
        {
            WindowStruct wstruct;

            try
            {
                wstruct = GetWindowStruct(sender);
            }
            catch (NotFoundException)
            {
                return;
            }

            // Hides the pointer square and restores the cursor once the mouse leaves the form.
            wstruct.pbSqr.Visible = false;
            wstruct.guiform.Cursor = Cursors.Default;
        }

        private void guiform_MouseMove(object sender, MouseEventArgs e)
        {
            WindowStruct wstruct;

            try
            {
                wstruct = GetWindowStruct(sender);
            }
            catch (NotFoundException)
            {
                return;
            }

            // While dragging, the mouse position relative to the form becomes its width and
            // height, and MarkChange fires on every move.
            if (do_drag)
            {
                wstruct.guiform.Width = e.X;
                wstruct.guiform.Height = e.Y;

                MarkChange();
            }

            // The resize zone is measured from width + 8 and height + 15. A 300x200 form gives
            // (308, 215) for guiform_checkzone, and the square is placed at (316, 215) in the
            // panel.
            Int32 cur_x = wstruct.guiform.Width + 8;
            Int32 cur_y = wstruct.guiform.Height + 15;

            if (wstruct.guiform.guiform_checkzone(e.X, e.Y, cur_x, cur_y) == true)
            {
                wstruct.guiform.Cursor = Cursors.SizeNWSE;
            }
            else
            {
                wstruct.guiform.Cursor = Cursors.Default;
            }

            wstruct.pbSqr.Location = new Point(cur_x + 8, cur_y);
            wstruct.pbSqr.Visible = true;
        }

        private void guiform_MouseDown(object sender, MouseEventArgs e)
        {
            WindowStruct wstruct;

            try
            {
                wstruct = GetWindowStruct(sender);
            }
            catch (NotFoundException)
            {
                return;
            }

            // Uses the same zone as MouseMove. A drag starts only when the press lands inside it,
            // and SetBefore here pairs with SetAfter in MouseUp.
            Int32 cur_x = wstruct.guiform.Width + 8;
            Int32 cur_y = wstruct.guiform.Height + 15;
            if (wstruct.guiform.guiform_checkzone(e.X, e.Y, cur_x, cur_y))
            {
                do_drag = true;
                wstruct.traveler.SetBefore();
            }

            // Any press on the form clears the control selection and shows the form's own
            // properties.
            wstruct.control_manager.ClearAllSelections();

            propertyGrid.SelectedObject = wstruct.props;
        }

        private void guiform_MouseUp(object sender, MouseEventArgs e)
        {
            WindowStruct wstruct;

            try
            {
                wstruct = GetWindowStruct(sender);
            }
            catch (NotFoundException)
            {
                return;
            }

            // Every release enforces a minimum size of 110x25; a drag to 80 pixels wide ends at
            // 110. The clamp runs before SetAfter, so the recorded state has the clamped size.
            if (wstruct.guiform.Width <= 110)
            {
                wstruct.guiform.Width = 110;
            }

            if (wstruct.guiform.Height <= 25)
            {
                wstruct.guiform.Height = 25;
            }

            if (do_drag)
            {
                wstruct.traveler.SetAfter();
                do_drag = false;
            }

            // Resets the ControlManager's resizing state on every release, whether or not a form
            // drag took place.
            wstruct.control_manager.SetResizingVarsTo(false);

            propertyGrid.SelectedObject = wstruct.props;
        }


        /// <summary>
        /// Builds a form with its event handlers attached once. MouseMove gets two handlers, and
        /// the second wraps the MarkMousePosition value current at this moment.
        /// </summary>
        private guiForm CreateGUIForm()
        {
            guiForm guiform = new guiForm();
            guiform.AllowDrop = true;
            guiform.BackColor = SystemColors.Control;
            guiform.Caption = "form title";
            guiform.Cursor = Cursors.Default;
            guiform.Location = new Point(16, 16);
            guiform.Name = "guiform";
            guiform.Size = Settings.GUIFORM_DEFAULT_SIZE;
            guiform.TabIndex = 4;
            guiform.MouseUp += new MouseEventHandler(guiform_MouseUp);
            guiform.MouseMove += new MouseEventHandler(guiform_MouseMove);
            guiform.MouseMove += new MouseEventHandler(MarkMousePosition);
            guiform.MouseLeave += new EventHandler(guiform_MouseLeave);
            guiform.MouseDown += new MouseEventHandler(guiform_MouseDown);
            guiform.DragEnter += new DragEventHandler(guiform_DragEnter);
            guiform.DragDrop += new DragEventHandler(guiform_DragDrop);
            return guiform;
        }

        private void guiform_DragDrop(object sender, DragEventArgs e)
        {
            // GetData yields null when the drag does not carry ToolBoxEventArgs, and such drags
            // are ignored.
            ToolBoxEventArgs tbx_Event = (ToolBoxEventArgs)e.Data.GetData(typeof(ToolBoxEventArgs));
            if (tbx_Event != null)
            {
                e.Effect = DragDropEffects.All;
                string ctrl_name = tbx_Event.ItemCaption;
                guiForm windowPanel = (guiForm)sender;
                // DragEventArgs gives screen coordinates, so the point is converted to the form's
                // client area before being passed to DropControl, if one is set.
                Point dropPos = windowPanel.PointToClient(new Point(e.X, e.Y));
                if (DropControl != null)
                    DropControl(ctrl_name, dropPos);
            }
        }

        private void guiform_DragEnter(object sender, DragEventArgs e)
        {
            ToolBoxEventArgs tbx_Event = (ToolBoxEventArgs)e.Data.GetData(typeof(ToolBoxEventArgs));
            if (tbx_Event != null)
            {
                // Only toolbox drags get the Copy effect. Other drags keep the default effect and
                // cannot be dropped.
                e.Effect = DragDropEffects.Copy;
            }
        }

        private PictureBox CreateSqr()
        {
            PictureBox sqr = new PictureBox();
            // The square image is read from the embedded resource "guie.img.sqr.gif" in this
            // assembly.
            sqr.Image = Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("guie.img.sqr.gif"));
            sqr.Name = "pbSqr";
            sqr.Size = new Size(8, 7);
            sqr.TabIndex = 22;
            sqr.TabStop = false;
            sqr.Visible = false;

            return sqr;
        }

        private Panel CreatePanel(Size panel_size, out ArrayList squares)
        {
            Panel panel = new Panel();
            squares = new ArrayList();

            panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel.AutoScroll = true;
            panel.BackColor = Color.White;
            panel.BorderStyle = BorderStyle.FixedSingle;

            // Creates eight hidden boxes. The same list goes to the ControlManager as its squares.
            for (int i = 0; i < 8; i++)
            {
                PictureBox sqr = CreateSqr();
                panel.Controls.Add(sqr);
                squares.Add(sqr);
            }

            panel.ForeColor = Color.CornflowerBlue;
            panel.Location = new Point(0, 0);
            panel.Name = "panel1";
            panel.Size = panel_size;
            panel.TabIndex = 1;

            return panel;
        }

        private void AddToPanel(Panel panel, Control ctrl)
        {
            panel.Controls.Add(ctrl);
        }

        public void AddWindow(Size panel_size)
        {
            ArrayList squares;
            WindowStruct wstruct = new WindowStruct();

            Panel panel = CreatePanel(panel_size, out squares);

            guiForm guiform = CreateGUIForm();
            AddToPanel(panel, guiform);

            wstruct.guiform = guiform;
            wstruct.squares = squares;

            foreach (PictureBox sqr in squares)
            {
                AddToPanel(panel, sqr);
            }

            wstruct.pbSqr = CreateSqr();
            AddToPanel(panel, wstruct.pbSqr);


            // The ControlManager shares the squares list, the form and the property grid with this
            // window.
            wstruct.control_manager = new ControlManager(wstruct.squares, wstruct.guiform, propertyGrid);
            wstruct.props = new guiFormType(guiform);

            wstruct.control_manager.AddCtrl = AddCtrl;
            wstruct.control_manager.DelCtrl = DelCtrl;
            wstruct.control_manager.SelectCtrl = SelectCtrl;
            wstruct.control_manager.MarkMousePosition = MarkMousePosition;
            wstruct.control_manager.MarkChange = new ControlManager.DMarkChange(MyMarkChange);
            guiform.KeyDown += new KeyEventHandler(wstruct.control_manager.KeyDown);

            // The traveler is built over the ControlManager's controls collection, the props and
            // the form. The control manager then gets a back-reference to it.
            wstruct.traveler = new TimeTravel(wstruct.control_manager.controls, wstruct.props, wstruct.guiform);
            wstruct.control_manager.traveler = wstruct.traveler;
            wstruct.control_manager.AddControlToGUI = new ControlManager.DAddControlToGUI(AddControlToGUI);
            wstruct.traveler.AddRedo = AddRedo;
            wstruct.traveler.AddUndo = AddUndo;

            // The id is a random double scaled to 0-10000 and turned into a string, from the one
            // generator the manager keeps, so windows added in quick succession get different
            // ids. Nothing checks it against existing ids, and the string format follows the
            // current culture.
            String id = (rand.NextDouble() * 10000).ToString();
            wstruct.id = id;

            // The window is registered before AddWindowToGUI runs, so the host can already look it
            // up by the id it receives.
            windows.Add(wstruct);

            this.AddWindowToGUI(panel, id);
        }

        public void RemoveWindow(String id)
        {
            WindowStruct wstruct = GetWindowStruct(id);

            // ArrayList.Remove compares references. For an unknown id the lookup returns a fresh
            // struct that is not in the list, so nothing is removed.
            windows.Remove(wstruct);
        }

        public bool guimlSave(String id, String filename)
        {
            // An empty id returns false without any lookup or file access.
            if (id != "")
            {
                WindowStruct wstruct = this.GetWindowStruct(id);

                return guiml_manager.save(wstruct.control_manager, wstruct.control_manager.controls,
                                         wstruct.guiform, wstruct.props, filename);
            }

            return false;
        }

        public bool guimlOpen(String id, String filename)
        {
            if (id != "")
            {
                WindowStruct wstruct = this.GetWindowStruct(id);

                return guiml_manager.open(wstruct.control_manager, wstruct.control_manager.controls,
                                         wstruct.guiform, wstruct.props, filename);
            }

            return false;
        }

        /// <summary>
        /// Passes both arguments unchanged to the window's ControlManager.
        /// </summary>
        public void MakeControl(String id, String controlType, bool isSelection)
        {
            if (id != "")
            {
                WindowStruct wstruct = GetWindowStruct(id);

                if (isSelection)
                {
                    wstruct.control_manager.MakeControl(controlType, isSelection);
                }
                else
                {
                    wstruct.control_manager.MakeControl(controlType, isSelection);
                }
            }
        }

        public void MakeControl(String id, String controlType, Point dropPoint)
        {
            if (id != "")
            {
                WindowStruct wstruct = GetWindowStruct(id);

                wstruct.control_manager.MakeControl(controlType, dropPoint);
            }
        }

        /// <summary>
        /// Target of each ControlManager's AddControlToGUI delegate: the new control becomes a
        /// child of the given form.
        /// </summary>
        public void AddControlToGUI(guiForm guiform, Control ctrl)
        {
            guiform.Controls.Add(ctrl);
        }

        /// <summary>
        /// This and the layout methods below take the WindowStruct directly and forward to its
        /// ControlManager without checks.
        /// </summary>
        public void SetSnapToGrid(WindowStruct wstruct, bool isSnap)
        {
            wstruct.control_manager.SetSnapToGrid(isSnap);
        }

        public void AlignCenterHorizontal(WindowStruct wstruct)
        {
            wstruct.control_manager.CenterHorizontal();
        }

        public void AlignCenterVertical(WindowStruct wstruct)
        {
            wstruct.control_manager.CenterVertical();
        }

        public void AlignTops(WindowStruct wstruct)
        {
            wstruct.control_manager.AlignTops();
        }

        public void AlignBottoms(WindowStruct wstruct)
        {
            wstruct.control_manager.AlignBottoms();
        }

        public void AlignLefts(WindowStruct wstruct)
        {
            wstruct.control_manager.AlignLefts();
        }

        public void AlignRights(WindowStruct wstruct)
        {
            wstruct.control_manager.AlignRights();
        }

        public void AlignMiddles(WindowStruct wstruct)
        {
            wstruct.control_manager.AlignMiddles();
        }

        public void AlignCenters(WindowStruct wstruct)
        {
            wstruct.control_manager.AlignCenters();
        }

        public void DistributeHoriz(WindowStruct wstruct, int diff)
        {
            wstruct.control_manager.DistributeHoriz(diff);
        }

        public void DistributeVert(WindowStruct wstruct, int diff)
        {
            wstruct.control_manager.DistributeVert(diff);
        }

        public void EqualWidth(WindowStruct wstruct)
        {
            wstruct.control_manager.EqualWidth();
        }

        public void EqualHeight(WindowStruct wstruct)
        {
            wstruct.control_manager.EqualHeight();
        }
	}
}
