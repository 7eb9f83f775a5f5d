/*
 * Saves remote file records locally with user and time stamps. Asks the cloud service to create
 * files or add them to a chart by posting JSON requests. The request and reply shapes for those
 * posts are defined here as well.
 */
using TELBELIA.DomainModel.Cloud.Common;
using System;
using System.Collections.Generic;

using DBMapper;
using DBMapper.Service;
using System.Data;
using TELBELIA.DomainModel.Cloud;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class RemoteFileFacade : BaseFacadeWC<RemoteFile>
    {
        private static RemoteFileFacade instance_;
        public static RemoteFileFacade Instance
        {
            get { return instance_ ?? (instance_ = new RemoteFileFacade()); }
        }

        /// <summary>
        /// Sets creator and updater to username and both dates to the local time before saving in a
        /// transaction.
        /// </summary>
        public void CreateFile(RemoteFile file, IDbConnection conn,string username)
        {
            file.UserCreate = username;
            file.UserUpdate = username;
            file.DateCreate = DateTime.Now;
            file.DateUpdate = DateTime.Now;
            SaverWC.SaveInTransaction(file, conn);
        }

        /// <summary>
        /// Posts the request as JSON to the AddToChart action and returns the parsed reply.
        /// </summary>
        public CreateFileResponse AddToChart(CreateFileRequest request)
        {
            return new CloudHttpService().PostJSon<CreateFileResponse>(request, "AddToChart");
        }

        public CreateFileResponse CreateFile(CreateFileRequest request)
        {
            return new CloudHttpService().PostJSon<CreateFileResponse>(request, "CreateFile");
        }
    }


    public class CreateFileRequest: CloudBaseRequest
    {
        /// <summary>
        /// Defaults are a fresh GUID string as UID, extension pdf, GZip on and an empty signature
        /// list; Pages stays null until set.
        /// </summary>
        public CreateFileRequest()
        {
            UID = Guid.NewGuid().ToString();
            Ext = "pdf";
            GZip = true;
            Signatures = new List<RemoteFileSignature>();
        }
        public string Title { get; set; }
        public string Ext { get; set; }
        public string FormCode { get; set; }
        public string Medicaid { get; set; }
        public string UID { get; set; }
        public int PageCount { get; set; }
        public int? DataFormId { get; set; }
        public int? ClientId { get; set; }
        public string Caption { get; set; }
        public string NewDefinitionCaption{ get; set; }
        public int? NewDefinitionId { get; set; }
        public bool GZip{ get; set; }
        public DateTime? EffectiveDate{ get; set; }
        public string DepartmentKey { get; set; }
        public List<RemoteFileSignature> Signatures { get; set; }
        public List<System.Drawing.Size> Pages { get; set; }
    }

    public class CreateFileResponse : CloudBaseResponse
    {
        /// <summary>
        /// The reply carries the file UID and the data form and PDF file ids.
        /// </summary>
        public string UID { get; set; }
        public int DataFormId { get; set; }
        public int PdfFileId { get; set; }
    }
}
