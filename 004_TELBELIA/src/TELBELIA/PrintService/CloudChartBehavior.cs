/*
 * Files printed pages into a client's chart. It first checks the form code and the user's rights,
 * then asks the user for a chart location in a dialog. Once the user confirms, it uploads the
 * pages, adds the chart entry with its signatures and opens that chart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DBMapper.Service;
using DBMapper.Service.Element;
using TELBELIA.Persistence.Data;
using TELBELIA.DomainModel;
using TELBELIA.Model;
using TELBELIA.Persistence.Facade.Report.Dto;
using TELBELIA.Persistence.Facade.Report;
using TELBELIA.Persistence.Facade.Common;
using TELBELIA.Persistence.Facade.Cloud.Entity;
using TELBELIA.Persistence.Facade.Cloud.Common;
using TELBELIA.Persistence.Forms.Cloud.Common;
using PdfSharp.Drawing;
using System.Drawing.Imaging;
using TELBELIA.PrintService;
using TELBELIA.DomainModel.Cloud;

namespace TELBELIA.PrintService
{		
	public class CloudChartBehavior 
	{
		public bool Handle(Dictionary<CreateFileRequest, byte[]> pages, List<CreateFileRequest> pdfInfoList, List<PrintSignatureInfo> signatures)
		{
			// Only the first request's client id is used. First throws on an empty pdfInfoList,
			// and the dialog below reads clientId.Value, so the id must be set.
			int? clientId = pdfInfoList.Select(x => x.ClientId).First();
			if (string.IsNullOrEmpty(FormCode))
				return false;

			// Super admins may file any form. Other users may file only forms whose code appears
			// in UseInChartPrinting, compared without regard to case.
			if (!CommonUserService.HasSuperAdmin &&
				!PrintBehavior.UseInChartPrinting.Any(x => x.Equals(FormCode, StringComparison.InvariantCultureIgnoreCase)))
			{
				return false;
			}

			using (var d = new SelectChartLocationForm(clientId.Value, FormCode, GetConnection))
			{
				// Cancelling the location dialog ends the method before anything is uploaded or
				// added to the chart.
				if (d.ShowDialog() != DialogResult.OK)
					return false;

				int? packageId = d.SelectedPackageId;
				// Upload, chart entry and opening the chart run in this order, and only after a
				// location was confirmed.
				PrintBehavior.SendToFTP(pages);
				PrintBehavior.AddToChart(Caption, pdfInfoList, signatures, d.SelectedPackageId, FormCode, d.NewDefinitionId, d.NewDefinitionCaption);
				RemoteUserFacade.OpenChart(clientId, packageId);
				return true;
			}
		}

		/// <summary>
		/// Passed to the location dialog for its database access.
		/// </summary>
		public DBMapper.Service.Connector.GetConnectionDelegate GetConnection { get; set; }
		public string FormCode { get; set; }
		public string Caption { get; set; }
	}
}
