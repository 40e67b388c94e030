// Stand-in for the Standny.WebControls paging control, which no package registry serves: a small
// server control with only what this project's pages use. It renders a link for every page of
// the record count it is given and raises PageChanged when one is clicked (a postback).
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Standny.WebControls
{
    public class WebPager : WebControl, IPostBackEventHandler
    {
        public class PageChangedEventArgs : EventArgs
        {
            public PageChangedEventArgs(int newPageIndex)
            {
                NewPageIndex = newPageIndex;
            }

            /// <summary>The page clicked, counted from 0.</summary>
            public int NewPageIndex { get; private set; }
        }

        public delegate void PageChangedEventHandler(object src, PageChangedEventArgs e);

        public event PageChangedEventHandler PageChanged;

        public int PageSize
        {
            get { return ViewState["PageSize"] == null ? 20 : (int)ViewState["PageSize"]; }
            set { ViewState["PageSize"] = value; }
        }

        /// <summary>The page shown, counted from 0.</summary>
        public int CurrentPageIndex
        {
            get { return ViewState["CurrentPageIndex"] == null ? 0 : (int)ViewState["CurrentPageIndex"]; }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        public int RecordCount
        {
            get { return ViewState["RecordCount"] == null ? 0 : (int)ViewState["RecordCount"]; }
            set { ViewState["RecordCount"] = value; }
        }

        public int PageCount
        {
            get { return Math.Max(1, (RecordCount + PageSize - 1) / PageSize); }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (PageChanged != null)
            {
                PageChanged(this, new PageChangedEventArgs(int.Parse(eventArgument)));
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("共" + RecordCount + "条记录 第" + (CurrentPageIndex + 1) + "/" + PageCount + "页 ");
            for (int i = 0; i < PageCount; i++)
            {
                if (i == CurrentPageIndex)
                {
                    writer.Write("<b>" + (i + 1) + "</b> ");
                }
                else
                {
                    writer.Write("<a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString()) + "\">" + (i + 1) + "</a> ");
                }
            }
        }
    }
}
