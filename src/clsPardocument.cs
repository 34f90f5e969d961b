/*
 * Carries one document record's code, type code, label and active flag, along with an uploaded
 * HttpPostedFile and the result and send objects. Each property is a plain wrapper over its
 * backing field with no checks. The copy constructor duplicates an instance field by field.
 */
using DrariRex.DTO.Common;
using System.Web;
using System.Web.Http;

namespace DrariRex.WCF {
	public class clsPardocument {
		/// <summary>
		/// String fields start empty rather than null, but the setters still accept null.
		/// </summary>
		private string _DO_CODEDOCUMENT = "";
		private string _TD_CODETYEDOCUMENT = "";
		private string _DO_LIBELLEDOCUMENT = "";
		private string _DO_ACTIF = "";

		private HttpPostedFile _file = null;
        private clsResultat _clsResultat;
        private clsObjetEnvoi _clsObjetEnvoi;

        public string DO_CODEDOCUMENT {
			get { return _DO_CODEDOCUMENT; }
			set { _DO_CODEDOCUMENT = value; }
		}

		public string TD_CODETYEDOCUMENT {
			get { return _TD_CODETYEDOCUMENT; }
			set { _TD_CODETYEDOCUMENT = value; }
		}

		public string DO_LIBELLEDOCUMENT {
			get { return _DO_LIBELLEDOCUMENT; }
			set { _DO_LIBELLEDOCUMENT = value; }
		}

		public string DO_ACTIF {
			get { return _DO_ACTIF; }
			set { _DO_ACTIF = value; }
		}

		public HttpPostedFile file {
			get { return _file; }
			set { _file = value; }
		}

		public clsResultat clsResultat
        {
			get
            {
				return _clsResultat;
            }

			set
            {
				_clsResultat = value;
			}
		}

		public clsObjetEnvoi clsObjetEnvoi
		{
			get
			{
				return _clsObjetEnvoi;
			}

			set
			{
				_clsObjetEnvoi = value;
			}
		}

		public clsPardocument() {

		}
		/// <summary>
		/// A null argument throws NullReferenceException. The HttpPostedFile reference is shared,
		/// not cloned, so both instances point to the same upload.
		/// </summary>
		public clsPardocument(clsPardocument clsPardocument) {
			DO_CODEDOCUMENT = clsPardocument.DO_CODEDOCUMENT;
			TD_CODETYEDOCUMENT = clsPardocument.TD_CODETYEDOCUMENT;
			DO_LIBELLEDOCUMENT = clsPardocument.DO_LIBELLEDOCUMENT;
			DO_ACTIF = clsPardocument.DO_ACTIF;
			clsResultat = clsPardocument.clsResultat;
			clsObjetEnvoi = clsPardocument.clsObjetEnvoi;
			file = clsPardocument.file;
		}
	}
}
