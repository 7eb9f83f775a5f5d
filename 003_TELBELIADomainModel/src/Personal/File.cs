/*
 * Metadata and optional content of one stored file: name, extension, size, optional compression
 * and encryption kinds, section, grouping keys and audit fields, with the bytes in Data. The map
 * targets telbelia_global.file, passes FileId to Identity() and gives MapAll the Data selector.
 */
using System;
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.DomainModel.Personal
{
    /// <summary>
    /// Named File, so code that also imports System.IO must qualify the name to avoid an ambiguous
    /// reference.
    /// </summary>
    public  class File
    {
        public int FileId { get; set; }
 
        public string UniqueId { get; set; }
        public string FileName { get; set; }
        public string Extension { get; set; }
        /// <summary>
        /// Held as int, so a recorded size cannot exceed int.MaxValue.
        /// </summary>
        public int Size { get; set; }

        public CompressionType? Compression { get; set; }

        public EncryptionType? Encryption { get; set; }
        public string Title { get; set; }

        public DateTime? Date { get; set; }

        public Boolean IsActive { get; set; }

        
        public int? FilePackageId { get; set; }
        public string UserCreate { get; set; }
        public string UserUpdate { get; set; }
        public DateTime DateCreate { get; set; }
        public DateTime DateUpdate { get; set; }
        public FileSection Section { get; set; }

        public string GroupKey { get; set; }

        public int? GroupId { get; set; }
        public byte[] Data { get; set; }

        public class FileMap : BaseMap<File>
        {
            public FileMap()
            {
                Table("telbelia_global.file");
                Map(x => x.FileId).Identity();
               MapAll(x=>x.Data);
            }
        }
    }
}
