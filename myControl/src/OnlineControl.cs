/*
 * A WinForms user control that draws three-phase voltages and currents in one of three views
 * picked from a strip of radio buttons: a phasor diagram (the default), sine waveforms, or a P-Q
 * diagram. Callers write readings, angles in degrees and scaling values through the properties;
 * OnPaint reads those fields on every repaint and picks the view from bWaveForm first, then
 * radioButton3, and otherwise falls through to the phasor drawing. Only some setters (AUca, the
 * nominal and maximum values, the colors) call Invalidate, so a repaint after new readings comes
 * from one of those or from ShowOnline. The zoom buttons change the read-only zoom box, whose
 * TextChanged handler updates iZoom, the horizontal and vertical scale of the waveform view.
 * Refresh zeroes every reading, so the next paint draws axes and circles without arrows or waves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace myControl
{
	public class OnlineControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Double-precision point for the rotation math; inside this class it hides
		/// System.Drawing.Point, which is why the designer code names the drawing type in full.
		/// </summary>
		private struct Point
		{
			public double x;
			public double y;
			public Point(double x, double y)
			{
				this.x = x;
				this.y = y;
			}

			/// <summary>
			/// Plain Euclidean distance; RotatePoint calls it with the origin to get a vector's
			/// length.
			/// </summary>
			public double DistanceTo(Point p)
			{
				return Math.Sqrt((p.x - x) * (p.x - x) + (p.y - y) * (p.y - y));
			}

			public override string ToString()
			{
				// Formats both coordinates with three decimals, e.g. "Point (1.500,0.000)".
				return "Point (" + x.ToString("#0.000") + "," + y.ToString("#0.000") + ")";
			}
		}

		/// <summary>
		/// Backing fields for the readings; OnPaint reads them directly, and Refresh sets each of
		/// them back to zero.
		/// </summary>
		private float	power = 0;
		private float   q = 0;
		private float   ua = 0;
		private float   ub = 0;
		private float   uc = 0;
		private float   ia = 0;
		private float   ib = 0;
		private float   ic = 0;
		/// <summary>
		/// Angles in degrees: the phasor view converts them with PI / 180, and the waveform view
		/// turns them into a horizontal shift of (360 - angle) / 360 of one cycle.
		/// </summary>
		private float   auIA = 0;
		private float   auIB = 0;
		private float   auIC = 0;
		private float   auBA = 0;
		private float   auCA = 0;
		/// <summary>
		/// Divisor for the voltage arrow lengths; at zero the float division gives Infinity or NaN
		/// rather than throwing.
		/// </summary>
		private float   nominalVoltage = 0;
		private float   nominalCurrent = 0;
		/// <summary>
		/// Overwritten with the largest of ia, ib and ic at the start of every phasor paint, so a
		/// value set through MaximumCurrent lasts only until then.
		/// </summary>
		private float   maximumCurrent = 0;
		private string	unitVoltage = "V";
		private string	unitCurrent = "A";
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.TextBox tbZoom;
		private System.Windows.Forms.Button btnJian;
		private System.Windows.Forms.Button btnJia;

		/// <summary>
		/// uColor draws the voltage arrows, iColor the current arrows and umaxColor the outer
		/// circle in the phasor and P-Q views.
		/// </summary>
		private System.Drawing.Color    uColor = Color.Red;
		private System.Drawing.Color    iColor = Color.Green;
		private System.Drawing.Color    umaxColor = Color.OrangeRed;
		private System.Drawing.Color    inColor = Color.Orange;
		/// <summary>
		/// When true, OnPaint draws the waveform view and returns before the other views are
		/// checked.
		/// </summary>
		private bool					bWaveForm=false;
		/// <summary>
		/// In the waveform view, a voltage segment that starts below the axis (screen y grows
		/// downward) is skipped, so only positive half-waves of the voltages remain; currents
		/// ignore this flag.
		/// </summary>
		public	 bool					bNeutral = false;

		// Used to save zoom number
		private int						iZoom= 5;

		/// <summary>
		/// 0 labels the A and C voltage arrows "Ua-b" and "Uc-b"; any other value gives "Ua" and
		/// "Uc". The B label is the same in both cases.
		/// </summary>
		public int						iMeterType=1;
		private System.Windows.Forms.RadioButton radioButton3;
		// Required designer variable.

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Child controls are built first because the last line writes to tbZoom.
		/// </summary>
		public OnlineControl()
		{
			InitializeComponent();
			// User painting, painting only in WM_PAINT and double buffering keep the hand-drawn
			// diagram from flickering; ResizeRedraw repaints it whenever the size changes, since
			// every coordinate comes from Width and Height.
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			tbZoom.Text = iZoom.ToString();
		}


		#region "Properties"

		/// <summary>
		/// Active power for the P-Q view; only the signs and the ratio to Q matter there, not the
		/// magnitude.
		/// </summary>
		[Bindable(true), Category("Meter Online"), Description("P")]
		public float P
		{
			get
			{
				return power;
			}
			set
			{
				power = value;
			}
		}

		[Bindable(true), Category("Meter Online"), Description("Q")]
		public float Q
		{
			get
			{
				return q;
			}
			set
			{
				q = value;
			}
		}

		/// <summary>
		/// Mirrors the waveform radio button; the radio handlers write it, and OnPaint tests the
		/// field behind it.
		/// </summary>
		[Bindable(true), Category("Meter Online"), Description("Wave")]
		public Boolean bWave
		{
			get
			{
				return bWaveForm;
			}
			set
			{
				bWaveForm = value;
			}
		}

		/// <summary>
		/// This and the other reading setters store the value without a repaint.
		/// </summary>
		[Bindable(true), Category("Meter Online"), Description("Voltage, phase A")]
		public float UA
		{
			get
			{
				return ua;
			}
			set
			{
				ua = value;
			}
		}

		[Bindable(true), Category("Meter Online"), Description("Voltage, phase B")]
		public float UB
		{
			get
			{
				return ub;
			}
			set
			{
				ub = value;
			}
		}

		[Bindable(true), Category("Meter Online"), Description("Voltage, phase C")]
		public float UC
		{
			get
			{
				return uc;
			}
			set
			{
				uc = value;
			}
		}

		[Bindable(true), Category("Meter Online"), Description("Current, phase A")]
		public float IA
		{
			get
			{
				return ia;
			}
			set
			{
				ia = value;
			}
		}

		[Bindable(true), Category("Meter Online"), Description("Current, phase B")]
		public float IB
		{
			get
			{
				return ib;
			}
			set
			{
				ib = value;
			}
		}

		[Bindable(true), Category("Meter Online"), Description("Current, phase C")]
		public float IC
		{
			get
			{
				return ic;
			}
			set
			{
				ic = value;
			}
		}

		/// <summary>
		/// Degrees from phase A voltage to phase A current, used for both the phasor angle and the
		/// waveform shift.
		/// </summary>
		[Bindable(true), Category("Meter Online"), Description("Phase shift between voltage and current in phase A")]
		public float AUia
		{
			get
			{
				return auIA;
			}
			set
			{
				auIA = value;
			}
		}

		[Bindable(true), Category("Meter Online"), Description("Phase shift between voltage and current in phase B")]
		public float AUib
		{
			get
			{
				return auIB;
			}
			set
			{
				auIB = value;
			}
		}
			
		[Bindable(true), Category("Meter Online"), Description("Phase shift between voltage and current in phase C")]
		public float AUic
		{
			get
			{
				return auIC;
			}
			set
			{
				auIC = value;
			}
		}
			
		[Bindable(true), Category("Meter Online"), Description("Phase shift of voltage, phase B to A")]
		public float AUba
		{
			get
			{
				return auBA;
			}
			set
			{
				auBA = value;
			}
		}
			
		/// <summary>
		/// The only angle or reading setter that also invalidates, so setting it after the others
		/// triggers one repaint with all new values.
		/// </summary>
		[Bindable(true), Category("Meter Online"), Description("Phase shift of voltage, phase C to A")]
		public float AUca
		{
			get
			{
				return auCA;
			}
			set
			{
				auCA = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Write-only; Refresh puts it back to "V".
		/// </summary>
		[Bindable(true), Category("Meter Online"), Description("Voltage unit")]
		public string UnitVoltage
		{
			set
			{
				unitVoltage = value;
			}
		}

		[Bindable(true), Category("Meter Online"), Description("Current unit")]
		public string UnitCurrent
		{
			set
			{
				unitCurrent = value;
			}
		}

		/// <summary>
		/// A voltage equal to this value reaches exactly the radius of the outer circle in the
		/// phasor view.
		/// </summary>
		[Bindable(true), Category("Meter Online"), Description("Nominal Voltage")]
		public float NominalVoltage
		{
			get
			{
				return nominalVoltage;
			}
			set
			{
				nominalVoltage = value;
				Invalidate();
			}
		}

		[Bindable(true), Category("Meter Online"), Description("Nominal Current")]
		public float NominalCurrent
		{
			get
			{
				return nominalCurrent;
			}
			set
			{
				nominalCurrent  = value;
				Invalidate();
			}
		}

		/// <summary>
		/// See maximumCurrent: the phasor paint replaces this value with the largest phase current.
		/// </summary>
		[Bindable(true), Category("Meter Online"), Description("Maximum Current")]
		public float MaximumCurrent
		{
			get
			{
				return maximumCurrent;
			}
			set
			{
				maximumCurrent  = value;
				Invalidate();
			}
		}
			
		[Bindable(true), Category("Meter Online"), Description("Voltage Color")]
		public Color UColor
		{
			get
			{
				return uColor;
			}
			set
			{
				uColor = value;
				Invalidate();
			}
		}
			
		[Bindable(true), Category("Meter Online"), Description("Current Color")]
		public Color IColor
		{
			get
			{
				return iColor;
			}
			set
			{
				iColor = value;
				Invalidate();
			}
		}
			
		/// <summary>
		/// Color of the outer circle in the phasor and P-Q views.
		/// </summary>
		[Bindable(true), Category("Meter Online"), Description("Nominal Voltage Color")]
		public Color UmaxColor
		{
			get
			{
				return umaxColor;
			}
			set
			{
				umaxColor = value;
				Invalidate();
			}
		}
			
		[Bindable(true), Category("Meter Online"), Description("Nominal Current Color")]
		public Color InColor
		{
			get
			{
				return inColor;
			}
			set
			{
				inColor = value;
				Invalidate();
			}
		}
		#endregion

		#region "Refresh"
		/// <summary>
		/// base.Refresh repaints with the old readings first; the fields are then cleared and a
		/// second repaint is queued, in which every "&gt; 0" test fails and no arrows or waves
		/// appear. Colors, nominal values, meter type, zoom and the chosen view are kept.
		/// </summary>
		public override void Refresh()
		{
			base.Refresh ();

			power = 0;
			q = 0;
			ua = 0;
			ub = 0;
			uc = 0;
			ia = 0;
			ib = 0;
			ic = 0;
			auIA = 0;
			auIB = 0;
			auIC = 0;
			auBA = 0;
			auCA = 0;
			unitVoltage = "V";
			unitCurrent = "A";
			this.Invalidate();
		}

		#endregion


		#region "Painting"
		/// <summary>
		/// Angle of the vector (x, y) from the positive x-axis in the range [0, 2π), built quadrant
		/// by quadrant from Atan of positive ratios; e.g. (-1, 1) gives π - Atan(1) = 3π/4, and the
		/// origin gives 0.
		/// </summary>
		private static double radPOX(double x, double y)
		{
			if (x == 0 && y == 0)
				return 0;
			else
				if (y == 0 && x > 0)
					return 0;
				else
					if (y == 0 && x < 0)
						return Math.PI;
					else
						if (x == 0 && y > 0)
							return Math.PI / 2;
						else
							if (x == 0 && y < 0)
								return 3 * Math.PI / 2;
							else
								if (x > 0 && y > 0)
									return Math.Atan(y / x);
								else
									if (x < 0 && y > 0)
										return Math.PI - Math.Atan(y / -x);
									else
										if (x < 0 && y < 0)
											return Math.PI + Math.Atan(-y / -x);
										else
											if (x > 0 && y < 0)
												return 2 * Math.PI - Math.Atan(-y / x);
			// Reached only when no comparison holds, i.e. when x or y is NaN.
			return 0;
		}

		/// <summary>
		/// Rotates P about A by rad: shifts P so A is the origin, takes its length and radPOX
		/// angle, changes the angle, and shifts back.
		/// </summary>
		private static Point RotatePoint(Point P, Point A, double rad, bool isClockwise)
		{
			Point P1 = new Point(P.x - A.x, P.y - A.y);

			double distall = P1.DistanceTo(new Point(0, 0));
			double rad_pox = radPOX(P1.x, P1.y);

			// Clockwise subtracts the angle and counterclockwise adds it, in the usual math
			// orientation; because screen y points down, adding π/2 turns a vector pointing up
			// from the center into one pointing right, which looks clockwise on screen.
			double rad_pox_new = rad_pox - (isClockwise ? 1 : -1) * rad;

			Point P2 = new Point(distall * Math.Cos(rad_pox_new), distall * Math.Sin(rad_pox_new));

			return new Point(P2.x + A.x, P2.y + A.y);
		}

		/// <summary>
		/// Narrows the double coordinates to float for GDI+ calls.
		/// </summary>
		private	System.Drawing.PointF PointToPointF(Point p)
		{
			return new PointF((float)p.x, (float)p.y);
		}

		private Point PointFToPoint(System.Drawing.PointF p)
		{
			return new Point(p.X, p.Y);
		}

		/// <summary>
		/// Three independent drawings share this method; an exception anywhere inside the try is
		/// swallowed, so painting stops where it failed and leaves what was already drawn.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int				i;

			try
			{
				if (bWaveForm)
				{
					// 360 * SinColse one-degree steps give 12 full cycles, clipped at the right
					// edge.
					int				SinColse = 12;
					int				j;
					int				izAdjust;
					Graphics	formGraphics = e.Graphics;

					Pen			WavePen = new Pen(Color.Red, 2);
					Pen			LinePen = new Pen(Color.Black, 1);
					// Scale in pixels: x moves π * izAdjust / 180 per degree, so one cycle is 2π *
					// izAdjust wide, and the amplitude is 2 * izAdjust; with the default zoom 5, a
					// cycle is about 314 px and the peak 100 px from the axis.
					izAdjust = iZoom * 10;

					Point		point;

					AdjustableArrowCap	xStartCap2 = new AdjustableArrowCap(5, 5, true);
					Pen			xAxPen2 = new Pen(Color.Black, 1);
					xAxPen2.StartCap = LineCap.Round;
					xAxPen2.CustomEndCap = xStartCap2;

					//Get the Voltage pointer
					point = new Point(10, this.Height / 4 + 20);

					//Draw the X line for Voltage
					formGraphics.DrawLine(xAxPen2, 0, (int)point.y, Width - 10, (int)point.y);

					//Draw the Y line for Voltage 
					formGraphics.DrawLine(xAxPen2, (int)point.x, (int)point.y + this.Height / 4 - 10, (int)point.x, (int)point.y - this.Height / 4);
					
					//Draw Description
					formGraphics.DrawString(  "Voltage",      Font, Brushes.Black,  new PointF((int)point.x + 5, (int)point.y - this.Height / 4 + 8));
					// The legend names the phases by the pen colors used below: red for A, orange
					// for B and blue for C.
					formGraphics.DrawString("Red=Phase A",  Font, Brushes.Red,    new PointF((int)point.x + 80, (int)point.y - this.Height / 4 + 8));
					formGraphics.DrawString("Yellow=Phase B", Font, Brushes.Orange, new PointF((int)point.x + 200, (int)point.y - this.Height / 4 + 8));
					formGraphics.DrawString("Blue=Phase C", Font, Brushes.Blue,   new PointF((int)point.x + 320, (int)point.y - this.Height / 4 + 8));

					//Draw Voltage Wave Line
					double	LastX = 0 * izAdjust / 180 + point.x;
					// Start values for the segment loop; each iteration draws from the last point
					// to the new one.
					double	LastY = (int)(Math.Sin(0) * izAdjust + point.y);
					// Phase A fixes the amplitude scale, so its wave always has the full 2 *
					// izAdjust peak whatever ua is; the labels print ua * 1.414, e.g. 230 shows
					// 325.2 at the top tick and -325.2 at the bottom tick.
					if (ua > 0)
					{
						formGraphics.DrawLine(LinePen, (float)LastX, (float)Math.Sin(Math.PI / 2) * -1 * 2 * izAdjust + (int)point.y, (float)(LastX + 5), (float)Math.Sin(Math.PI / 2) * -1 * 2 * izAdjust + (int)point.y);
						formGraphics.DrawString((ua * 1.414).ToString("f1"), this.Font, Brushes.Black, new PointF((float)(LastX + 5), (float)Math.Sin(Math.PI / 2) * -1 * 2 * izAdjust + (int)point.y));
						formGraphics.DrawLine(LinePen, (float)LastX, (float)Math.Sin(Math.PI / 2) * 2 * izAdjust + (int)point.y, (float)(LastX+5), (float)Math.Sin(Math.PI / 2) * 2 * izAdjust + (int)point.y);
						formGraphics.DrawString("-" + (ua * 1.414).ToString("f1"), this.Font, Brushes.Black, new PointF((float)(LastX + 5), (float)Math.Sin(Math.PI / 2) * 2 * izAdjust + (int)point.y));


						// Phase A voltage starts at zero phase on the Y axis, so it needs no
						// shift.
						for (i = 1; i < 360 * SinColse; i++)
						{
							float	nx = Convert.ToSingle(i * Math.PI * izAdjust / 180 + point.x);
							float	ny = Convert.ToSingle(Math.Sin(i * Math.PI / 180)) * -1 * 2 * izAdjust + (int)point.y;

							if (bNeutral)
							{
								// bNeutral skip: the point still advances so the next visible
								// segment starts at the right place.
								if (LastY > point.y)
								{
									LastX = nx;
									LastY = ny;
									continue;
								}
							}

							// Segments starting past Width - 10 are not drawn, but the loop keeps
							// running to its fixed count.
							if (LastX < (this.Width - 10))
							{
								formGraphics.DrawLine(WavePen, (float)LastX, (float)LastY, (float)nx, (float)ny);
								
								//Draw Vector of Voltage
								if (i % 180 == 0) 
								{
									// Every 180 steps (half a cycle) a tick is drawn on the
									// voltage axis and, Height / 2 lower, on the current axis; the
									// label is i / 180 * 10 in integer math, so 180 gives 10 and
									// 360 gives 20. These ticks only appear when ua > 0.
									formGraphics.DrawLine(LinePen, (float)LastX, (float)point.y, (float)LastX, (float)point.y + 5);
									formGraphics.DrawLine(LinePen, (float)LastX, (float)point.y + this.Height / 2, (float)LastX, (float)point.y + 5 + this.Height / 2);
									formGraphics.DrawString((i / 180 * 10).ToString(), this.Font, Brushes.Black, new PointF((float)LastX, (float)point.y + 5));
									formGraphics.DrawString((i / 180 * 10).ToString(), this.Font, Brushes.Black, new PointF((float)LastX, (float)point.y + 5 + this.Height / 2));
								}
							}
							LastX = nx;
							LastY = ny;
						}
					}

					//Draw Voltage Wave Line 2,
					if (ub > 0)
					{
						// The shared pen changes color per phase; the drawing order sets which
						// wave ends up on top.
						WavePen.Color = Color.Orange;
						LastX = 0 * izAdjust / 180 + point.x;
						// Phase B is scaled against phase A through ub / ua, so its amplitude is
						// relative to phase A and not absolute. Without phase A it uses full scale.
						LastY = (float)(Math.Sin(0) * izAdjust * (ub / (ua != 0 ? ua : ub)) + point.y);

						// Shift to the left of (360 - auBA) / 360 of the distance from 0 to the x
						// of one full cycle (2π * izAdjust + 10); with auBA 120 and izAdjust 50
						// that is 240 / 360 * 324.2 ≈ 216 px.
						float	tamp2 = (360 - this.auBA) * Convert.ToSingle(360 * Math.PI * izAdjust / 180 + point.x) / 360;

						LastX = LastX - tamp2;

						for (j = 1; j < 360 * SinColse; j++)
						{
							float nx = Convert.ToSingle(j * Math.PI * izAdjust / 180 + point.x);
							float ny = Convert.ToSingle(Math.Sin(j * Math.PI / 180)) * -1 * 2 * izAdjust * (ub / (ua != 0 ? ua : ub)) + (int)point.y;

							nx = nx - tamp2;

							// The shift moves the start left of the Y axis; segments left of it
							// are not drawn, so the visible wave begins at the axis.
							if (LastX > point.x)
							{
								if (bNeutral)
								{
									if (LastY > point.y)
									{
										LastX = nx;
										LastY = ny;
										continue;
									}
								}

								if (LastX < (this.Width - 10))
									formGraphics.DrawLine(WavePen, (float)LastX, (float)LastY, (float)nx, (float)ny);
							}
							LastX = nx;
							LastY = ny;
						}
					}

					//Draw Voltage Wave Line 3
					if (uc > 0)
					{
						// Same as phase B, shifted by auCA and scaled by uc against ua.
						WavePen.Color = Color.Blue;
						LastX = 0 * izAdjust / 180 + point.x;
						LastY = (float)(Math.Sin(0) * izAdjust * (uc / (ua != 0 ? ua : uc)) + point.y);

						float	tamp2 = (360 - this.auCA) * Convert.ToSingle(360 * Math.PI * izAdjust / 180 + point.x) / 360;

						LastX = LastX - tamp2;

						for (j = 1; j < 360 * SinColse; j++)
						{
							float nx = Convert.ToSingle(j * Math.PI * izAdjust / 180 + point.x);
							float ny = Convert.ToSingle(Math.Sin(j * Math.PI / 180)) * -1 * 2 * izAdjust * (uc / (ua != 0 ? ua : uc)) + (int)point.y;

							nx = nx - tamp2;

							if (LastX > point.x)
							{
								if (bNeutral)
								{
									if (LastY > point.y)
									{
										LastX = nx;
										LastY = ny;
										continue;
									}
								}

								if (LastX < (this.Width - 10))
									formGraphics.DrawLine(WavePen, (float)LastX, (float)LastY, (float)nx, (float)ny);
							}
							LastX = nx;
							LastY = ny;
						}

					}

					//Get the Current pointer
					point = new Point(10, this.Height * 3 / 4 + 20);

					//Draw the X line for Current
					formGraphics.DrawLine(xAxPen2, 0, (int)point.y, Width - 10, (int)point.y);

					//Draw the Y line for Current 
					formGraphics.DrawLine(xAxPen2, (int)point.x, (int)point.y + this.Height / 4, (int)point.x, (int)point.y - this.Height / 4 + 10);
					
					//Draw Description
					formGraphics.DrawString("Current", this.Font, Brushes.Black, new PointF((int)point.x + 5, (int)point.y - this.Height / 4));

					//Draw Current Wave Line
					LastX = 0 * izAdjust / 180 + point.x;
					// The current axis sits Height / 2 below the voltage axis.
					LastY = (int)(Math.Sin(0) * izAdjust + point.y);
					// As with phase A voltage, the phase A current gets full amplitude and labels
					// of ia * 1.414.
					if (ia > 0)
					{
						formGraphics.DrawLine(LinePen, (float)LastX, (float)Math.Sin(Math.PI / 2) * -1 * 2 * izAdjust + (int)point.y, (float)(LastX + 5), (float)Math.Sin(Math.PI / 2) * -1 * 2 * izAdjust + (int)point.y);
						formGraphics.DrawString((ia * 1.414).ToString("f1"), this.Font, Brushes.Black, new PointF((float)(LastX + 5), (float)Math.Sin(Math.PI / 2) * -1 * 2 * izAdjust + (int)point.y));
						formGraphics.DrawLine(LinePen, (float)LastX, (float)Math.Sin(Math.PI / 2) * 2 * izAdjust + (int)point.y, (float)(LastX+5), (float)Math.Sin(Math.PI / 2) * 2 * izAdjust + (int)point.y);
						formGraphics.DrawString("-" + (ia * 1.414).ToString("f1"), this.Font, Brushes.Black, new PointF((float)(LastX + 5), (float)Math.Sin(Math.PI / 2) * 2 * izAdjust + (int)point.y));

						WavePen.Color = Color.Red;
						// Unlike phase A voltage, phase A current is shifted by its own
						// voltage-to-current angle auIA.
						float	tamp2 = (360 - this.auIA) * Convert.ToSingle(360 * Math.PI * izAdjust / 180 + point.x) / 360;

						LastX = LastX - tamp2;

						for (j = 1; j < 360 * SinColse; j++)
						{
							float nx = Convert.ToSingle(j * Math.PI * izAdjust / 180 + point.x);
							float ny = Convert.ToSingle(Math.Sin(j * Math.PI / 180)) * -1 * 2 * izAdjust + (int)point.y;
							nx = nx - tamp2;

							// Current waves have no bNeutral test; only the left-of-axis and
							// right-edge limits apply.
							if (LastX > point.x)
								if (LastX < (this.Width - 10))
									formGraphics.DrawLine(WavePen, (float)LastX, (float)LastY, (float)nx, (float)ny);
							LastX = nx;
							LastY = ny;

						}
					}

					//Draw Current Wave Line 2,
					if (ib > 0)
					{
						WavePen.Color = Color.Orange;
						LastX = 0 * izAdjust / 180 + point.x;
						LastY = (float)(Math.Sin(0) * izAdjust * (ib / (ia != 0 ? ia : ib)) + point.y);

						// Phase B current is shifted twice, by the voltage angle auBA and by its
						// own current angle auIB, so its position adds both angles as the phasor
						// view does.
						float	tamp1 = (360 - this.auBA) * Convert.ToSingle(360 * Math.PI * izAdjust / 180 + point.x) / 360;

						LastX = LastX - tamp1;

						float	tamp3 = (360 - this.auIB) * Convert.ToSingle(360 * Math.PI * izAdjust / 180 + point.x) / 360;

						LastX = LastX - tamp3;
					
						for (j = 1; j < 360 * SinColse; j++)
						{
							float nx = Convert.ToSingle(j * Math.PI * izAdjust / 180 + point.x);
							// The phase B amplitude is relative to phase A current through ib /
							// ia, as with the voltages, and full scale when ia is zero.
							float ny = Convert.ToSingle(Math.Sin(j * Math.PI / 180)) * -1 * 2 * izAdjust * (ib / (ia != 0 ? ia : ib)) + (int)point.y;

							nx = nx - tamp1;
							nx = nx - tamp3;

							if (LastX > point.x)
								if (LastX < (this.Width - 10))
									formGraphics.DrawLine(WavePen, (float)LastX, (float)LastY, (float)nx, (float)ny);
							LastX = nx;
							LastY = ny;

						}
					}

					//Draw Current Wave Line 3,
					if (ic > 0)
					{
						WavePen.Color = Color.Blue;
						LastX = 0 * izAdjust / 180 + point.x;
						LastY = (float)(Math.Sin(0) * izAdjust * (ic / (ia != 0 ? ia : ic)) + point.y);

						// Phase C current: auCA then auIC, as for phase B.
						float	tamp1 = (360 - this.auCA) * Convert.ToSingle(360 * Math.PI * izAdjust / 180 + point.x) / 360;

						LastX = LastX - tamp1;

						float	tamp2 = (360 - this.auIC) * Convert.ToSingle(360 * Math.PI * izAdjust / 180 + point.x) / 360;

						LastX = LastX - tamp2;
					
						for (j = 1; j < 360 * SinColse; j++)
						{
							float nx = Convert.ToSingle(j * Math.PI * izAdjust / 180 + point.x);
							float ny = Convert.ToSingle(Math.Sin(j * Math.PI / 180)) * -1 * 2 * izAdjust * (ic / (ia != 0 ? ia : ic)) + (int)point.y;

							nx = nx - tamp1;
							nx = nx - tamp2;

							if (LastX > point.x)
								if (LastX < (this.Width - 10))
									formGraphics.DrawLine(WavePen, (float)LastX, (float)LastY, (float)nx, (float)ny);
							LastX = nx;
							LastY = ny;

						}
					}
					// Ends the paint so the other views are not drawn over the waveforms.
					return;
				}

				// P-Q view; it is reached when the third radio button is checked, since checking
				// it unchecks another radio button, whose handler clears bWave.
				if (radioButton3.Checked)
				{
					Graphics formGraphics = e.Graphics;
					formGraphics.SmoothingMode = SmoothingMode.AntiAlias;
					formGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
					formGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

					float	xPQ = this.Width / 2;
					float	yPQ = this.Height / 2;
					
					PointF	pPQ = new PointF(this.Width / 2, this.Height / 2);
					Point		p1 = new Point(this.Width / 2, this.Height / 2);

					
					// Radius is 5/6 of half the smaller side, in integer math: a 486 x 380 control
					// gives 190 * 5 / 6 = 158.
					float	arPQ = this.Width > this.Height ? Convert.ToSingle((this.Height / 2) * 5 / 6) : Convert.ToSingle((this.Width / 2) * 5 / 6);
					float	mlPQ = xPQ - arPQ;
					float	mtPQ = yPQ - arPQ;
					RectangleF	rPQ = new RectangleF(mlPQ, mtPQ, 2 * arPQ, 2 * arPQ);
					Font		text1FontPQ;
					text1FontPQ = new Font(base.Font.Name, 10.5F, FontStyle.Bold, GraphicsUnit.Point, System.Convert.ToByte(134));
					formGraphics.DrawEllipse(new Pen(this.umaxColor), rPQ);

					//Draw the coordinates
					AdjustableArrowCap	xStartCap2 = new AdjustableArrowCap(5, 5, true);
					Pen			xAxPen2 = new Pen(Color.Black, 1);
					xAxPen2.StartCap = LineCap.Round;
					xAxPen2.CustomEndCap = xStartCap2;

					//Draw the X line
					formGraphics.DrawLine(xAxPen2, 0, (int)p1.y, Width - 10, (int)p1.y);

					//Draw the Y line
					formGraphics.DrawLine(xAxPen2, (int)p1.x, (int)p1.y + this.Height / 3 + 20, (int)p1.x, (int)p1.y - this.Height / 3 - 20);
					
					//Draw Description
					formGraphics.DrawString("P", this.Font, Brushes.Black, new PointF(this.Width - 11, (int)p1.y + 1));
					formGraphics.DrawString("Q", this.Font, Brushes.Black, new PointF((int)p1.x + 20, (int)p1.y - this.Height / 3 - 20));

					//Draw the angle
					double	tamp = Math.Atan(Math.Abs(this.q) / Math.Abs(this.power));
					// tamp is the angle of S from the P axis in [0, π/2]; P = 0 with Q ≠ 0 gives
					// π/2, and both zero give 0 / 0 = NaN.
					float	tampX = Convert.ToSingle(Math.Cos(tamp)) * arPQ;
					float	tampY = Convert.ToSingle(Math.Sin(tamp)) * arPQ;
	
					//正 正
					if (this.power > 0)
					{
						if (this.q > 0)
						{
							tampY = tampY * -1;
						}
					}
					else //负
					{
						if (this.q > 0)
						{
							tampX = tampX * -1;
							tampY = tampY * -1;
						}
						else
							tampX = Convert.ToSingle(Math.Cos(tamp)) * -1 * arPQ;
					}

					// The S arrow always ends on the circle, so this view shows direction only,
					// not the size of S.
					float	mLeftClass = this.Width / 2 + tampX;
					float	mTopClass = this.Height / 2 + tampY;

					// The thin black arrow is drawn first and then covered by the red 2 px arrow
					// along the same line.
					formGraphics.DrawLine(xAxPen2, this.Width / 2, this.Height / 2, mLeftClass, mTopClass);

					Pen			xAxPen = new Pen(Color.Red, 2);
					xAxPen.StartCap = LineCap.Custom;
					xAxPen.CustomEndCap = xStartCap2;

					formGraphics.DrawLine(xAxPen, this.Width / 2, this.Height / 2, mLeftClass, mTopClass);
					// Red lines along the axes are the Q and P components; the dashed lines at 819
					// and 820 complete the rectangle whose diagonal is S.
					formGraphics.DrawLine(xAxPen, this.Width / 2, this.Height / 2, this.Width / 2, mTopClass);
					formGraphics.DrawLine(xAxPen, this.Width / 2, this.Height / 2, mLeftClass, this.Height / 2);

					Pen			xAxPen2_2 = new Pen(Color.Red, 1);
					xAxPen2_2.DashPattern = new float[] {4,5};
					formGraphics.DrawLine(xAxPen2_2, mLeftClass, this.Height / 2, mLeftClass, mTopClass);
					formGraphics.DrawLine(xAxPen2_2, this.Width / 2, mTopClass, mLeftClass, mTopClass);

					formGraphics.DrawString("S", this.Font, Brushes.Black, new PointF(mLeftClass - 20, mTopClass - 10));
					return;
				}

				// Phasor view from here on: the currents are scaled against the largest phase
				// current, so the largest current arrow always reaches the circle.
				maximumCurrent = ia;

				//Find the maximum phase current in the three-phase current.
				maximumCurrent = Math.Max(maximumCurrent, ib);
				maximumCurrent = Math.Max(maximumCurrent, ic);

				Graphics g = e.Graphics;

				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

				//Define the center of the circles
				float	x1 = this.Width / 2;
				float	y1 = this.Height / 2;
				PointF	p = new PointF(this.Width / 2, this.Height / 2);

				//Draw the big cirlce
				float	ar = this.Width > this.Height ? Convert.ToSingle((this.Height / 2) * 5 / 6) : Convert.ToSingle((this.Width / 2) * 5 / 6);
				// Same outer circle as the P-Q view, built from the same integer-math radius.
				float	ml = x1 - ar;
				float	mt = y1 - ar;
				RectangleF	r = new RectangleF(ml, mt, 2 * ar, 2 * ar);
				Font		text1Font;
				text1Font = new Font(base.Font.Name, 10.5F, FontStyle.Bold, GraphicsUnit.Point, System.Convert.ToByte(134));
				g.DrawEllipse(new Pen(this.umaxColor), r);

				float	axUImax = 0;
				// With all currents zero, the size is taken as the full radius ar.
				if (maximumCurrent != 0)
				{
					axUImax = ar *nominalCurrent/maximumCurrent;
					float	mLeft = x1 - axUImax;
					float	mTop = y1 - axUImax;

					text1Font = new Font(base.Font.Name, 8F, FontStyle.Bold, GraphicsUnit.Point, System.Convert.ToByte(134));
				}
				else
				{
					axUImax = ar;
				}

				//Calculate the percentage value of the three-phase voltage.
				float	axUa = ua / nominalVoltage * ar;
				// Voltage lengths as a fraction of nominalVoltage times ar; e.g. ua 115, nominal
				// 230 and ar 158 give 79 px.
				float	axUb = ub / nominalVoltage * ar;
				float	axUc = uc / nominalVoltage * ar;

				//Calculate the percentage value of the three-phase current.
				float	axIa = ia / maximumCurrent * ar;
				// With all currents zero these are 0 / 0 = NaN, but the "> 0" tests below then
				// skip every current arrow.
				float	axIb = ib / maximumCurrent * ar;
				float	axIc = ic / maximumCurrent * ar;

				//Calculate the percentage value of the current angle and voltage angle.
				float	SIa = Convert.ToSingle(auIA * Math.PI / 180);
				// Degrees to radians for Sin and Cos.
				float	SIb = Convert.ToSingle(auIB * Math.PI / 180);
				float	SIc = Convert.ToSingle(auIC * Math.PI / 180);
				float	SAUba = Convert.ToSingle(auBA * Math.PI / 180);
				float	SAUca = Convert.ToSingle(auCA * Math.PI / 180);

				float	x = 0;
				float	y = 0;
				// Voltage arrows get 6 x 6 filled heads; the same pen is reused for the currents
				// with smaller heads.
				AdjustableArrowCap	cap = new AdjustableArrowCap( 6, 6, true);
				Pen		penU = new Pen(uColor);
				penU.Width = 1;
				penU.StartCap = LineCap.Round;
				penU.CustomEndCap = cap;
	
				//Draw arrow
				if (ua > 0)
				{
					// Phase A voltage is the reference: built pointing straight up, then
					// RotatePoint turns it to point right along the x axis.
					x = x1;
					y =  y1 - axUa;
					Point		p1 = RotatePoint(new Point(x, y), PointFToPoint(p), Math.PI / 2, false);
					x = Convert.ToSingle(p1.x);
					y = Convert.ToSingle(p1.y);
					g.DrawLine(penU, p, new PointF(x, y));
					// A label outside the circle is pulled to half the radius above the center,
					// keeping its x.
					if (!r.Contains(new PointF(x, y)))
					{
						y = y1 - Convert.ToSingle(ar * 5 / 10);
					}
					//Phase voltage or line voltage?
					if (this.iMeterType == 0)
						g.DrawString("Ua-b", this.Font, Brushes.Blue, new PointF(x, y));
					else
						g.DrawString("Ua", this.Font, Brushes.Blue, new PointF(x, y));
				}
			
				if (ub > 0)
				{
					// Angles start from vertical with Sin for x and Cos for y; the rotation by π/2
					// then measures them from the right-hand x axis, growing clockwise on screen,
					// e.g. auBA 120 puts Ub below and left of the center.
					x = x1 + Convert.ToSingle(axUb * Math.Sin(SAUba));
					y = y1 - Convert.ToSingle(axUb * Math.Cos(SAUba));
					Point		p2 = RotatePoint(new Point(x, y), PointFToPoint(p), Math.PI / 2, false);
					x = Convert.ToSingle(p2.x);
					y = Convert.ToSingle(p2.y);

					g.DrawLine(penU, p, new PointF(x, y));
					if (r.Contains(new PointF(x, y)))
						g.DrawString("Ub", this.Font, Brushes.Blue, new PointF(x + Convert.ToSingle(10 * Math.Sin(SAUba)), y - Convert.ToSingle(10 * Math.Sin(SAUba))));
					else
					{
						// When the arrow tip falls outside the circle, the label goes to 7/10 of
						// the radius.
						x = x1 + Convert.ToSingle(ar* 7 / 10 * Math.Sin(SAUba));
						y = y1 - Convert.ToSingle(ar* 7 / 10 * Math.Cos(SAUba));
						g.DrawString("Ub", this.Font, Brushes.Blue, new PointF(x, y));
					}
				}
				
				if (uc > 0)
				{
					x = x1 + Convert.ToSingle(axUc * Math.Sin(SAUca));
					y = y1 - Convert.ToSingle(axUc * Math.Cos(SAUca));
					Point		p3 = RotatePoint(new Point(x, y), PointFToPoint(p), Math.PI / 2, false);
					x = Convert.ToSingle(p3.x);
					y = Convert.ToSingle(p3.y);

					g.DrawLine(penU, p, new PointF(x, y));
					if (r.Contains(new PointF(x, y)))
						if (this.iMeterType == 0)
							g.DrawString("Uc-b", this.Font, Brushes.Blue, new PointF(x + Convert.ToSingle(10 * Math.Sin(SAUca)), y - Convert.ToSingle(10 * Math.Sin(SAUca))));
						else
							g.DrawString("Uc", this.Font, Brushes.Blue, new PointF(x + Convert.ToSingle(10 * Math.Sin(SAUca)), y - Convert.ToSingle(10 * Math.Sin(SAUca))));
					else
					{
						// Outside-circle fallback for phase C uses 9/10 of the radius.
						x = x1 + Convert.ToSingle(ar * 9 / 10 * Math.Sin(SAUca));
						y = y1 - Convert.ToSingle(ar * 9 / 10 * Math.Cos(SAUca));
						if (this.iMeterType == 0)
							g.DrawString("Uc-b", this.Font, Brushes.Blue, new PointF(x, y));
						else
							g.DrawString("Uc", this.Font, Brushes.Blue, new PointF(x, y));
					}
				}

				// Same pen reused for the current arrows, with the current color and 3 x 3 heads.
				penU.Width = 1;
				penU.Color = iColor;
				cap = new AdjustableArrowCap( 3, 3, true);
				penU.CustomEndCap = cap;

				if (ia > 0)
				{
					// Phase A current is at auIA from the reference, since phase A voltage has
					// angle zero.
					x = x1 + Convert.ToSingle(axIa * Math.Sin(SIa));
					y = y1 - Convert.ToSingle(axIa * Math.Cos(SIa));
					Point		p1 = RotatePoint(new Point(x, y), PointFToPoint(p), Math.PI / 2, false);
					x = Convert.ToSingle(p1.x);
					y = Convert.ToSingle(p1.y);

					g.DrawLine(penU, p, new PointF(x, y));
					g.DrawString("Ia", this.Font, Brushes.DarkBlue, new PointF(x, y));
				}
			
				if (ib > 0)
				{
					// The phase B current angle is its own auIB plus the voltage angle auBA, so it
					// is measured from the phase B voltage.
					x = x1 + Convert.ToSingle(axIb * Math.Sin(SIb + SAUba));
					y = y1 - Convert.ToSingle(axIb * Math.Cos(SIb + SAUba));
					Point		p1 = RotatePoint(new Point(x, y), PointFToPoint(p), Math.PI / 2, false);
					x = Convert.ToSingle(p1.x);
					y = Convert.ToSingle(p1.y);

					g.DrawLine(penU, p, new PointF(x, y));
					g.DrawString("Ib", this.Font, Brushes.DarkBlue, new PointF(x, y));
				}
			
				if (ic > 0)
				{
					// Phase C current: auIC plus auCA, as for phase B.
					x = x1 + Convert.ToSingle(axIc * Math.Sin(SIc + SAUca));
					y = y1 - Convert.ToSingle(axIc * Math.Cos(SIc + SAUca));
					Point		p4 = RotatePoint(new Point(x, y), PointFToPoint(p), Math.PI / 2, false);
					x = Convert.ToSingle(p4.x);
					y = Convert.ToSingle(p4.y);

					g.DrawLine(penU, p, new PointF(x, y));
					g.DrawString("Ic", this.Font, Brushes.DarkBlue, new PointF(x, y));
				}
			}
			catch (Exception)
			{
			}
		}

		// Comparison method of maximum value
		private float GetMax(float x, float y, float z)
		{
			// Returns the largest of the three values; on ties the later value wins the
			// comparison, e.g. (3, 3, 1) goes to the else branch and returns y = 3.
			float	max = 0;
			if (x > y)
			{
				if (x > z)
				{
					max = x;
				}
				else
				{
					max = z;
				}
			}
			else
			{
				if (y > z)
				{
					max = y;
				}
				else
				{
					max = z;
				}
			}
			return max;
		}

		#endregion

		#region "Reset"
		/// <summary>
		/// Queues a repaint, the way to show readings written through setters that do not
		/// invalidate.
		/// </summary>
		public void ShowOnline()
		{
			Invalidate();
		}

		#endregion

		#region "Events"
		/// <summary>
		/// Both radio handlers share this logic and read radioButton2 rather than the sender, so
		/// either one firing gives the same result; the zoom box and buttons are only visible in
		/// the waveform view.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			bWave = radioButton2.Checked;
			tbZoom.Visible = bWave;
			btnJia.Visible = bWave;
			btnJian.Visible = bWave;
			this.Invalidate();
		}

		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			// Also fires when radioButton2 is unchecked in favor of the P-Q button, which clears
			// bWave so the P-Q view can be drawn.
			bWave = radioButton2.Checked;
			tbZoom.Visible = bWave;
			btnJia.Visible = bWave;
			btnJian.Visible = bWave;
			this.Invalidate();
		}

		private void tbZoom_TextChanged(object sender, System.EventArgs e)
		{
			// tbZoom is read-only, so its text changes only through the constructor and the two
			// buttons, which keep it in 1 to 10.
			iZoom = int.Parse(tbZoom.Text);
			this.Invalidate();
		}

		private void btnJian_Click(object sender, System.EventArgs e)
		{
			// btnJian lowers the zoom by one but not below 1; the new text raises TextChanged,
			// which updates iZoom and repaints.
			if (int.Parse(tbZoom.Text) > 1)
			{
				int		i = int.Parse(tbZoom.Text);
				i--;
				tbZoom.Text = i.ToString();
			}	
		}

		private void btnJia_Click(object sender, System.EventArgs e)
		{
			// btnJia raises the zoom by one up to 10, again through TextChanged.
			if (int.Parse(tbZoom.Text) < 10)
			{
				int		i = int.Parse(tbZoom.Text);
				i++;
				tbZoom.Text = i.ToString();
			}	
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is only disposed for an explicit Dispose call, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OnlineControl));
			this.label1 = new System.Windows.Forms.Label();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.tbZoom = new System.Windows.Forms.TextBox();
			this.btnJian = new System.Windows.Forms.Button();
			this.btnJia = new System.Windows.Forms.Button();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.label1.Location = new System.Drawing.Point(0, 359);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(486, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "When you export a picture into PDF, make sure this UI is the current UI.";
			this.label1.Visible = false;
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(114, 0);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(78, 22);
			this.radioButton2.TabIndex = 138;
			this.radioButton2.Text = "Waveform";
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(0, 0);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(108, 22);
			this.radioButton1.TabIndex = 139;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "Phasor Diagram";
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// tbZoom
			// 
			this.tbZoom.Location = new System.Drawing.Point(336, 1);
			this.tbZoom.Name = "tbZoom";
			this.tbZoom.ReadOnly = true;
			this.tbZoom.Size = new System.Drawing.Size(38, 21);
			this.tbZoom.TabIndex = 140;
			this.tbZoom.Text = "5";
			this.tbZoom.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.tbZoom.Visible = false;
			this.tbZoom.TextChanged += new System.EventHandler(this.tbZoom_TextChanged);
			// 
			// btnJian
			// 
			this.btnJian.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnJian.Font = new System.Drawing.Font("Trebuchet MS", 15F);
			this.btnJian.Image = ((System.Drawing.Image)(resources.GetObject("btnJian.Image")));
			this.btnJian.Location = new System.Drawing.Point(315, 1);
			this.btnJian.Name = "btnJian";
			this.btnJian.Size = new System.Drawing.Size(18, 21);
			this.btnJian.TabIndex = 141;
			this.btnJian.Text = "-";
			this.btnJian.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnJian.UseVisualStyleBackColor = true;
			this.btnJian.Visible = false;
			this.btnJian.Click += new System.EventHandler(this.btnJian_Click);
			// 
			// btnJia
			// 
			this.btnJia.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnJia.Font = new System.Drawing.Font("Trebuchet MS", 15F);
			this.btnJia.Image = ((System.Drawing.Image)(resources.GetObject("btnJia.Image")));
			this.btnJia.Location = new System.Drawing.Point(376, 1);
			this.btnJia.Name = "btnJia";
			this.btnJia.Size = new System.Drawing.Size(18, 21);
			this.btnJia.TabIndex = 141;
			this.btnJia.Text = "-";
			this.btnJia.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnJia.UseVisualStyleBackColor = true;
			this.btnJia.Visible = false;
			this.btnJia.Click += new System.EventHandler(this.btnJia_Click);
			// 
			// radioButton3
			// 
			this.radioButton3.AutoSize = true;
			this.radioButton3.Location = new System.Drawing.Point(198, 0);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(92, 22);
			this.radioButton3.TabIndex = 142;
			this.radioButton3.TabStop = true;
			this.radioButton3.Text = "P-Q Diagram";
			this.radioButton3.UseVisualStyleBackColor = true;
			// 
			// OnlineControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.radioButton3);
			this.Controls.Add(this.btnJia);
			this.Controls.Add(this.btnJian);
			this.Controls.Add(this.tbZoom);
			this.Controls.Add(this.radioButton2);
			this.Controls.Add(this.radioButton1);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Trebuchet MS", 9F);
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "OnlineControl";
			this.Size = new System.Drawing.Size(486, 380);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
