/*
 * Builds a two-panel window that edits a shared Config. The left panel collects settings for
 * turning a GPX file into a CRS file; the right lists the courses of a chosen CRS file for export
 * to GPX. Config is loaded on Load and copied into the controls. ReadControls copies the controls
 * back before each conversion and before Store on closing. Conversions run on the UI thread under
 * a wait cursor, and their errors are shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Gpx2Crs
{
    public class MainForm : Form
    {
        const string GpxFilter = "GPX files (*.gpx)|*.gpx|All files (*.*)|*.*";
        const string CrsFilter = "CRS files (*.crs)|*.crs|All files (*.*)|*.*";

        /// <summary>
        /// Created in MainForm_Load; handlers that write to it, including textBoxCrsIn_TextChanged,
        /// depend on Load having run first.
        /// </summary>
        internal Config _config;

        // GPX to CRS
        internal TextBox textBoxGpxIn;
        internal TextBox textBoxCrsOut;
        internal RadioButton radioOriginalTime;
        internal RadioButton radioFixedSpeed;
        internal RadioButton radioPercentage;
        internal NumericUpDown numericSpeed;
        internal NumericUpDown numericPercentage;
        internal CheckBox checkReverse;
        internal CheckBox checkInterpolate;
        internal NumericUpDown numericMaximumPointDistance;
        internal CheckBox checkCreateTurns;
        internal NumericUpDown numericTurnAngle;
        internal CheckBox checkCreateSummits;
        internal NumericUpDown numericSummitAscent;
        internal NumericUpDown numericSummitDescent;
        internal CheckBox checkCreateValleys;
        internal NumericUpDown numericValleyDescent;
        internal NumericUpDown numericValleyAscent;
        internal Button buttonConvertToCrs;
        internal ProgressBar progressBar;

        // CRS to GPX
        internal TextBox textBoxCrsIn;
        internal ListView listViewCourses;
        internal TextBox textBoxGpxOut;
        internal Button buttonConvertToGpx;
        internal ProgressBar progressBarCRS;

        public MainForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Text = "Gpx2Crs";
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            ClientSize = new Size(940, 370);

            GroupBox groupCrs = Place(new GroupBox(), this, "GPX to CRS", 10, 10, 455);
            groupCrs.Height = 350;
            Place(new Label(), groupCrs, "GPX file", 10, 23, 70);
            textBoxGpxIn = Place(new TextBox(), groupCrs, "", 85, 20, 280);
            Place(new Button(), groupCrs, "Browse...", 370, 19, 75).Click += delegate { Browse(new OpenFileDialog(), textBoxGpxIn, GpxFilter); };
            Place(new Label(), groupCrs, "CRS file", 10, 53, 70);
            textBoxCrsOut = Place(new TextBox(), groupCrs, "", 85, 50, 280);
            Place(new Button(), groupCrs, "Browse...", 370, 49, 75).Click += delegate { Browse(new SaveFileDialog(), textBoxCrsOut, CrsFilter); };

            radioOriginalTime = Place(new RadioButton(), groupCrs, "Original time", 10, 85, 200);
            radioFixedSpeed = Place(new RadioButton(), groupCrs, "Fixed speed (km/h)", 10, 110, 200);
            numericSpeed = PlaceNumeric(groupCrs, 250, 110, 1000, 1);
            radioPercentage = Place(new RadioButton(), groupCrs, "Percentage of the original time", 10, 135, 235);
            numericPercentage = PlaceNumeric(groupCrs, 250, 135, 10000, 1);
            checkReverse = Place(new CheckBox(), groupCrs, "Reverse", 10, 170, 200);
            checkInterpolate = Place(new CheckBox(), groupCrs, "Interpolate, max. distance (m)", 10, 195, 235);
            numericMaximumPointDistance = PlaceNumeric(groupCrs, 250, 195, 100000, 0);
            checkCreateTurns = Place(new CheckBox(), groupCrs, "Create turns, angle (degrees)", 10, 220, 235);
            numericTurnAngle = PlaceNumeric(groupCrs, 250, 220, 180, 0);
            checkCreateSummits = Place(new CheckBox(), groupCrs, "Create summits, ascent/descent (m)", 10, 245, 235);
            numericSummitAscent = PlaceNumeric(groupCrs, 250, 245, 10000, 0);
            numericSummitDescent = PlaceNumeric(groupCrs, 340, 245, 10000, 0);
            checkCreateValleys = Place(new CheckBox(), groupCrs, "Create valleys, descent/ascent (m)", 10, 270, 235);
            numericValleyDescent = PlaceNumeric(groupCrs, 250, 270, 10000, 0);
            numericValleyAscent = PlaceNumeric(groupCrs, 340, 270, 10000, 0);

            buttonConvertToCrs = Place(new Button(), groupCrs, "Convert", 10, 310, 75);
            buttonConvertToCrs.Click += new EventHandler(buttonConvertToCrs_Click);
            progressBar = Place(new ProgressBar(), groupCrs, "", 95, 310, 350);

            GroupBox groupGpx = Place(new GroupBox(), this, "CRS to GPX", 475, 10, 455);
            groupGpx.Height = 350;
            Place(new Label(), groupGpx, "CRS file", 10, 23, 70);
            textBoxCrsIn = Place(new TextBox(), groupGpx, "", 85, 20, 280);
            textBoxCrsIn.TextChanged += new EventHandler(textBoxCrsIn_TextChanged);
            Place(new Button(), groupGpx, "Browse...", 370, 19, 75).Click += delegate { Browse(new OpenFileDialog(), textBoxCrsIn, CrsFilter); };

            listViewCourses = Place(new ListView(), groupGpx, "", 10, 50, 435);
            listViewCourses.Height = 210;
            listViewCourses.View = View.Details;
            listViewCourses.CheckBoxes = true;
            listViewCourses.FullRowSelect = true;
            listViewCourses.Columns.Add("Name", 120);
            listViewCourses.Columns.Add("Folder", 90);
            listViewCourses.Columns.Add("Points", 55);
            listViewCourses.Columns.Add("Duration", 80);
            listViewCourses.Columns.Add("Length (km)", 80);

            Place(new Label(), groupGpx, "GPX file", 10, 273, 70);
            textBoxGpxOut = Place(new TextBox(), groupGpx, "", 85, 270, 280);
            Place(new Button(), groupGpx, "Browse...", 370, 269, 75).Click += delegate { Browse(new SaveFileDialog(), textBoxGpxOut, GpxFilter); };

            buttonConvertToGpx = Place(new Button(), groupGpx, "Convert", 10, 310, 75);
            buttonConvertToGpx.Click += new EventHandler(buttonConvertToGpx_Click);
            progressBarCRS = Place(new ProgressBar(), groupGpx, "", 95, 310, 350);

            Load += new EventHandler(MainForm_Load);
            FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
        }

        /// <summary>
        /// Sets text, position and width, adds the control to parent and returns it with its own
        /// type, so a caller can keep it in a field or hook an event in one expression.
        /// </summary>
        private static T Place<T>(T control, Control parent, string text, int x, int y, int width) where T : Control
        {
            control.Text = text;
            control.Location = new Point(x, y);
            control.Width = width;
            parent.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Minimum stays at the NumericUpDown default of 0; the caller sets the maximum and the
        /// decimal places, and the width is always 80.
        /// </summary>
        private static NumericUpDown PlaceNumeric(Control parent, int x, int y, decimal maximum, int decimalPlaces)
        {
            NumericUpDown numeric = Place(new NumericUpDown(), parent, "", x, y, 80);
            numeric.Maximum = maximum;
            numeric.DecimalPlaces = decimalPlaces;
            return numeric;
        }

        private void Browse(FileDialog dialog, TextBox textBox, string filter)
        {
            dialog.Filter = filter;
            // Seeding FileName with the box's text opens the dialog on the current path; on Cancel
            // the box keeps its text.
            dialog.FileName = textBox.Text;
            if (dialog.ShowDialog(this) == DialogResult.OK)
                textBox.Text = dialog.FileName;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Config must exist before the controls are filled, because setting textBoxCrsIn.Text
            // below raises TextChanged, which writes to _config.
            _config = Config.Load();

            textBoxGpxIn.Text = _config.GpxFileIn;
            textBoxCrsOut.Text = _config.CrsFileOut;
            // If the stored option matches none of the three, no button is checked, and
            // ReadControls then falls back to AdjustTime.
            radioOriginalTime.Checked = _config.SpeedOption == SpeedOption.OriginalTime;
            radioFixedSpeed.Checked = _config.SpeedOption == SpeedOption.AdjustTime;
            radioPercentage.Checked = _config.SpeedOption == SpeedOption.AdjustTimePercentage;
            // Speed is stored in m/s and shown in km/h, so a stored 10 appears as 36. Each value
            // assigned to a NumericUpDown here must lie between 0 and its Maximum, or the setter
            // throws.
            numericSpeed.Value = _config.Speed * 3.6m;
            numericPercentage.Value = _config.SpeedPercentage;
            checkReverse.Checked = _config.Reverse;
            checkInterpolate.Checked = _config.InterpolateTrack;
            numericMaximumPointDistance.Value = _config.MaximumPointDistance;
            checkCreateTurns.Checked = _config.CreateTurns;
            numericTurnAngle.Value = _config.TurnAngle;
            checkCreateSummits.Checked = _config.CreateSummits;
            numericSummitAscent.Value = _config.SummitAscent;
            numericSummitDescent.Value = _config.SummitDescent;
            checkCreateValleys.Checked = _config.CreateValleys;
            numericValleyDescent.Value = _config.ValleyDescent;
            numericValleyAscent.Value = _config.ValleyAscent;

            textBoxCrsIn.Text = _config.CrsFileIn;
            textBoxGpxOut.Text = _config.GpxFileOut;
        }

        private void ReadControls()
        {
            _config.GpxFileIn = textBoxGpxIn.Text;
            _config.CrsFileOut = textBoxCrsOut.Text;
            if (radioOriginalTime.Checked)
                _config.SpeedOption = SpeedOption.OriginalTime;
            else if (radioPercentage.Checked)
                _config.SpeedOption = SpeedOption.AdjustTimePercentage;
            else
                _config.SpeedOption = SpeedOption.AdjustTime;
            // Inverse of the load step: 36 km/h is stored as 10.
            _config.Speed = numericSpeed.Value / 3.6m;
            _config.SpeedPercentage = numericPercentage.Value;
            _config.Reverse = checkReverse.Checked;
            _config.InterpolateTrack = checkInterpolate.Checked;
            _config.MaximumPointDistance = numericMaximumPointDistance.Value;
            _config.CreateTurns = checkCreateTurns.Checked;
            _config.TurnAngle = numericTurnAngle.Value;
            _config.CreateSummits = checkCreateSummits.Checked;
            _config.SummitAscent = numericSummitAscent.Value;
            _config.SummitDescent = numericSummitDescent.Value;
            _config.CreateValleys = checkCreateValleys.Checked;
            _config.ValleyDescent = numericValleyDescent.Value;
            _config.ValleyAscent = numericValleyAscent.Value;

            _config.CrsFileIn = textBoxCrsIn.Text;
            _config.GpxFileOut = textBoxGpxOut.Text;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Copying the controls before Store saves what the form shows now, not just what was
            // in effect at the last conversion.
            ReadControls();
            _config.Store();
        }

        private void textBoxCrsIn_TextChanged(object sender, EventArgs e)
        {
            // The path goes into _config before GetCourses, which takes no arguments, is called.
            // The list is cleared first, so a null result leaves it empty.
            _config.CrsFileIn = textBoxCrsIn.Text;
            listViewCourses.Items.Clear();

            CourseInfo[] courses = ConvertToGpx.GetCourses();
            if (courses == null)
                return;

            foreach (CourseInfo ci in courses)
            {
                // Columns follow the header order; the length is divided by 1000 for the km column
                // and formatted with two decimals.
                listViewCourses.Items.Add(new ListViewItem(new string[] {
                    ci.Name, ci.Folder, ci.Count.ToString(), ci.Duration.ToString(), (ci.Length / 1000).ToString("0.00") }));
            }
        }

        private void buttonConvertToCrs_Click(object sender, EventArgs e)
        {
            // ReadControls runs first so _config matches the form when Convert starts. An
            // exception is reported rather than ending the application, and finally resets the
            // cursor either way.
            ReadControls();
            Cursor = Cursors.WaitCursor;
            try
            {
                new ConvertToCrs().Convert();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Program.MainFrm, "An Error occured trying to convert the GPX file: " + ex.Message, "Error");
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void buttonConvertToGpx_Click(object sender, EventArgs e)
        {
            ReadControls();

            // Courses are picked by each checked row's text, which is its Name column; with
            // nothing checked, an empty array is passed.
            List<string> names = new List<string>();
            foreach (ListViewItem item in listViewCourses.CheckedItems)
                names.Add(item.Text);

            Cursor = Cursors.WaitCursor;
            try
            {
                new ConvertToGpx().Convert(names.ToArray());
            }
            catch (Exception ex)
            {
                MessageBox.Show(Program.MainFrm, "An Error occured trying to convert the CRS file: " + ex.Message, "Error");
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
