/*
 * Wraps the Plancomptable report for the Crystal Reports cache as an ICachedReport. The cache
 * takes its constant settings from the properties, gets a new document from CreateReport, and
 * receives null when it asks for a custom key.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CrystalDecisions.ReportSource;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace DrariRex.WCF.ETATS.EDITIONPLANCOMPTABLE
{
	[ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
	public class CachedPlancomptable : System.ComponentModel.Component, ICachedReport
	{
		public CachedPlancomptable()
		{
		}

		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.Browsable(false)]
		public virtual bool IsCacheable
		{
			get
			{
				return true;
			}
			set { }
		}

		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.Browsable(false)]
		public virtual bool ShareDBLogonInfo
		{
			// This is false regardless of assignment, because the setter body is empty, and the
			// attributes keep it out of designer serialization.
			get
			{
				return false;
			}
			set { }
		}
		
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.Browsable(false)]
		public virtual TimeSpan CacheTimeOut
		{
			get
			{
				// The value is the shared CachedReportConstants.DEFAULT_TIMEOUT, and it cannot be
				// overridden through the setter.
				return CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set { }
		}

		public virtual ReportDocument CreateReport()
		{
			// A new Plancomptable is built on each call, with this component's Site copied onto it
			// before return.
			Plancomptable rpt = new Plancomptable();
			rpt.Site = this.Site;
			return rpt;
		}

		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			// The request is unused, and null means no custom key.
			string key = null;
			return key;

		}
	}
}
