/*
 * Holds one signature slot of a printed page and turns it into drawn stamps or cloud data. The
 * placement methods create SignaturePlace areas for the signature, time, date, name and initials.
 * The drawing methods and GetForCloud read those areas through the rectangle helpers, which scale
 * coordinates by 100. The draw methods paint the Signature image and text stamps onto a Graphics.
 * GetForCloud packs the same rectangles into a RemoteFileSignature as comma-separated strings.
 */
using EVNENIA.Utils;
using DBMapper.Service;
using DBMapper.Service.Element;
using TELBELIA.DomainModel;
using TELBELIA.DomainModel.Cloud;
using TELBELIA.Model;
using TELBELIA.Persistence.Data;
using TELBELIA.Persistence.Facade.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Entity;
using TELBELIA.Persistence.Facade.Common;
using TELBELIA.Persistence.Facade.Report;
using TELBELIA.Persistence.Facade.Report.Dto;
using PdfSharp.Drawing;
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace TELBELIA.PrintService
{
	public class PrintSignatureInfo
	{
		public bool Hidden { get; set; }

		/// <summary>
		/// PageNumber is made relative to startPage, so Page 7 with startPage 5 gives 2. A signed
		/// slot takes the current remote user's id, while an unsigned one keeps UserId. Each place
		/// that was set becomes an "X,Y,Width,Height" string of scaled values, and places never set
		/// leave their property unset.
		/// </summary>
		public RemoteFileSignature GetForCloud(int startPage)
		{
			RemoteFileSignature s = new RemoteFileSignature{ 
				Title = Title,
				RemoteUserId = IsSigned ? RemoteUserFacade.CurrentUser?.UserId : UserId,
				Name = Name,
				Date = DateTime.Now,
				IsSigned = IsSigned,
				PageNumber = Page - startPage,				
			};

			RectangleF? rect = GetSignRectangle();
			if (rect != null) s.SignPlace = string.Format("{0},{1},{2},{3}", rect.Value.X, rect.Value.Y, rect.Value.Width, rect.Value.Height);			

			rect = GetStampRectangle(namePlace_);
			if (rect != null) s.NamePlace = string.Format("{0},{1},{2},{3}", rect.Value.X, rect.Value.Y, rect.Value.Width, rect.Value.Height);

			rect = GetStampRectangle(initialsPlace_);
			if (rect != null) s.InitialsPlace = string.Format("{0},{1},{2},{3}", rect.Value.X, rect.Value.Y, rect.Value.Width, rect.Value.Height);

			rect = GetStampRectangle(timePlace_);
			if (rect != null) s.TimePlace = string.Format("{0},{1},{2},{3}", rect.Value.X, rect.Value.Y, rect.Value.Width, rect.Value.Height);

			rect = GetStampRectangle(datePlace_);
			if (rect != null) s.DatePlace = string.Format("{0},{1},{2},{3}", rect.Value.X, rect.Value.Y, rect.Value.Width, rect.Value.Height);
			return s;
		}
		public Font Font { get; set; }
		public int? UserId { get; set; }

		/// <summary>
		/// Multiplies each value by 100 and truncates it to int, so (1.234, 0.5, 2, 0.75) becomes
		/// (123, 50, 200, 75).
		/// </summary>
		Rectangle ScaleImage(RectangleF rec)
		{
			int factor_Y = 100;
			int factor_X = 100;
			Rectangle result = new Rectangle((int)(rec.Left * factor_X), (int)(rec.Top * factor_Y), (int)(rec.Width * factor_X), (int)(rec.Height * factor_Y));
			return result;
		}

		/// <summary>
		/// Anchors the signature to the bottom of its position, with top = Bottom - height - Shift.
		/// With Bottom 3, Height 0.5 and Shift 0.1 the top is 2.4. Without an explicit Height the
		/// full position height is used, and the result is null when no sign place was set.
		/// </summary>
		RectangleF? GetSignRectangle()
		{
			if (signPlace_ != null)
			{
				float height = signPlace_.Height ?? signPlace_.Position.Height;
				float top = signPlace_.Position.Bottom - height - signPlace_.Shift;
				RectangleF r = new RectangleF(signPlace_.Position.Left, top, signPlace_.Position.Width, height);
				return ScaleImage(r);
			}
			return null;
		}

		/// <summary>
		/// Keeps the place's size but moves it up by Shift. Returns null for a place that was never
		/// set.
		/// </summary>
		RectangleF? GetStampRectangle(SignaturePlace place)
		{
			if (place != null)
			{
				RectangleF r = new RectangleF(place.Position.Left, place.Position.Top - place.Shift, place.Position.Width, place.Position.Height);
				return ScaleImage(r);
			}
			return null;
		}

		/// <summary>
		/// Keeps the area's height and derives the width from the stored signature's
		/// height-to-width ratio, then centres it. A 200-wide, 50-high area with Scale 0.5 gets
		/// width 100 and shifts right by 50. Nothing is drawn without a sign place or a stored
		/// signature.
		/// </summary>
		public void DrawSign(Graphics gr)
		{
			RectangleF? rec = GetSignRectangle();
			if (rec != null && Scale > 0)
			{
				float height = rec.Value.Height;
				float width = height / Scale;
				rec = new RectangleF(rec.Value.Left + rec.Value.Width / 2 - width / 2, rec.Value.Top, width, rec.Value.Height);
				gr.DrawImage(Signature, rec.Value,
					new RectangleF(0, 0, Signature.Width, Signature.Height), GraphicsUnit.Pixel);
			}
		}
		/// <summary>
		/// Writes today's date, without a time of day, into the time place.
		/// </summary>
		public void DrawTimeStamp(Graphics gr)
		{
			DrawStamp(gr, DateTime.Today.ToString("MM/dd/yyy"), timePlace_);
		}

		public void DrawNameStamp(Graphics gr)
		{
			DrawStamp(gr, Name, namePlace_);
		}

		public void DrawInitialsStamp(Graphics gr)
		{
			DrawStamp(gr, Initials, initialsPlace_);
		}

		/// <summary>
		/// Uses the signature's own Font if set, otherwise the place's Font, and draws nothing when
		/// neither exists. The text is adjusted to the rectangle's width and height before drawing
		/// with the place's format and brush.
		/// </summary>
		void DrawStamp(Graphics gr, string text, SignaturePlace place)
		{
			RectangleF? rec = GetStampRectangle(place);
			if (rec != null)
			{
				Font font = Font ?? place.Font;
				if (font != null)
				{
					var atext = new EVNENIA.Report.Tool2.AdjustedText(text, font.FontFamily, font.Size);
					atext.Adjust(gr, rec.Value.Width, rec.Value.Height);
					atext.Draw(gr, place.Format, rec.Value, place.Brush);
				}
				gr.Save();
			}
		}

		/// <summary>
		/// Each placement method replaces the earlier place of its kind and returns it to the
		/// caller. This one also stores the optional height and overrides UserId when one is given.
		/// </summary>
		public SignaturePlace SignPlace(string text, float? height=null, float shift = 0.1f, int? userId = null)
		{
			signPlace_ = new SignaturePlace(text, SignaturePlaceType.Signature, this, shift);
			signPlace_.Height = height;
			if (userId != null)
				UserId = userId;
			return signPlace_;
		}
		public SignaturePlace TimePlace(string text, float shift = 0.05f)
		{
			timePlace_ = new SignaturePlace(text, SignaturePlaceType.TimeStamp, this, shift);
			return timePlace_;
		}

		public SignaturePlace DatePlace(string text, float shift = 0.05f)
		{
			datePlace_ = new SignaturePlace(text, SignaturePlaceType.Date, this, shift);
			return datePlace_;
		}
		public SignaturePlace NamePlace(string text, float shift = 0.05f)
		{
			namePlace_ = new SignaturePlace(text, SignaturePlaceType.Name, this, shift);
			return namePlace_;
		}

		public SignaturePlace InitialsPlace(string text, float shift = 0.05f)
		{
			initialsPlace_ = new SignaturePlace(text, SignaturePlaceType.Initials, this, shift);
			return initialsPlace_;
		}

		/// <summary>
		/// Height-to-width ratio of the current remote user's stored signature. It is 0 when there
		/// is none, which stops DrawSign from drawing.
		/// </summary>
		float Scale
		{
			get
			{
				if (RemoteUserFacade.CurrentUserSignature == null)
					return 0;
				return (float)RemoteUserFacade.CurrentUserSignature.Height / (float)RemoteUserFacade.CurrentUserSignature.Width;
			}
		}

		/// <summary>
		/// Decides which user id GetForCloud sends.
		/// </summary>
		public bool IsSigned { get; set; }

		SignaturePlace signPlace_;
		SignaturePlace timePlace_;
		SignaturePlace datePlace_;
		SignaturePlace namePlace_;
		SignaturePlace initialsPlace_;

		/// <summary>
		/// Puts the name and a 12-hour timestamp on two lines, each only when its flag is set.
		/// Trimming removes the leftover newline, so with only PrintName the result is just the
		/// name.
		/// </summary>
		public string Info
		{
			get
			{
				return string.Format("{0}\n{1}",
					PrintName ? Name : "",
					PrintTimeStamp ? DateTime.Now.ToString("MM/dd/yyyy hh:mm tt") : "").Trim(' ', '\n');
			}
		}
		public int Page { get; set; }
		public string Title { get; set; }
		public string Name { get; set; }
		public string Initials { get; set; }
		public bool PrintName { get; set; }
		public bool PrintInitials { get; set; }
		public bool PrintTimeStamp { get; set; }

		public Image Signature
		{
			get; set;
		}

		public int? PageWidth
		{
			get; set;
		}
		public int? PageHeight
		{
			get; set;
		}
	}
}
