// Stand-in for the AjaxControlToolkit extenders, which can't be had here: only the properties the
// markup sets. Each one writes a small script that gives its target control the behaviour.
using System;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public abstract class ExtenderBase : Control
    {
        public string TargetControlID { get; set; }

        protected string ClientIdOf(string id)
        {
            Control control = id == null ? null : NamingContainer.FindControl(id);
            return control == null ? id : control.ClientID;
        }

        protected abstract string Script(string target);

        protected override void Render(HtmlTextWriter writer)
        {
            Control target = NamingContainer.FindControl(TargetControlID);
            if (target == null || !target.Visible) return;
            writer.Write("<script type=\"text/javascript\">(function(){var t=document.getElementById('" + target.ClientID
                + "');if(!t)return;" + Script(target.ClientID) + "})();</script>");
        }
    }

    /// <summary>Lets the user pick a date for the target box, written as Format (dd/MM/yyyy), and raises the box's change.</summary>
    public class CalendarExtender : ExtenderBase
    {
        public string Format { get; set; }

        protected override string Script(string target)
        {
            return "var p=document.createElement('input');p.type='date';p.id=t.id+'_picker';t.parentNode.insertBefore(p,t.nextSibling);"
                + "p.onchange=function(){var v=p.value.split('-');if(v.length!=3)return;t.value='" + (Format ?? "dd/MM/yyyy")
                + "'.replace('dd',v[2]).replace('MM',v[1]).replace('yyyy',v[0]);if(t.onchange)t.onchange();};";
        }
    }

    /// <summary>Calls the page method ServiceMethod with prefixText as the user types and offers the answers.</summary>
    public class AutoCompleteExtender : ExtenderBase
    {
        public string ServiceMethod { get; set; }
        public int MinimumPrefixLength { get; set; } = 1;

        protected override string Script(string target)
        {
            return "var l=document.createElement('datalist');l.id=t.id+'_list';t.parentNode.appendChild(l);t.setAttribute('list',l.id);"
                + "t.setAttribute('autocomplete','off');t.addEventListener('input',function(){if(t.value.length<" + MinimumPrefixLength + ")return;"
                + "var x=new XMLHttpRequest();x.open('POST',location.pathname+'/" + ServiceMethod + "');"
                + "x.setRequestHeader('Content-Type','application/json; charset=utf-8');x.onload=function(){if(x.status!=200)return;"
                + "var d=JSON.parse(x.responseText).d||[];l.innerHTML='';d.forEach(function(n){var o=document.createElement('option');o.value=n;l.appendChild(o);});};"
                + "x.send(JSON.stringify({prefixText:t.value}));});";
        }
    }

    /// <summary>Shows the popup control when its target is clicked and hides it on a click elsewhere.</summary>
    public class PopupControlExtender : ExtenderBase
    {
        public string PopupControlID { get; set; }

        protected override string Script(string target)
        {
            return "var p=document.getElementById('" + ClientIdOf(PopupControlID) + "');if(!p)return;p.style.display='none';p.style.position='absolute';"
                + "t.addEventListener('click',function(e){p.style.display='block';e.stopPropagation();});"
                + "p.addEventListener('click',function(e){e.stopPropagation();});"
                + "document.addEventListener('click',function(){p.style.display='none';});";
        }
    }

    /// <summary>Opens and closes the target panel when its expand or collapse control is clicked.</summary>
    public class CollapsiblePanelExtender : ExtenderBase
    {
        public string CollapseControlID { get; set; }
        public string ExpandControlID { get; set; }
        public bool Collapsed { get; set; }

        protected override string Script(string target)
        {
            return "t.style.display='" + (Collapsed ? "none" : "") + "';t.style.overflow='hidden';"
                + "['" + ClientIdOf(ExpandControlID) + "','" + ClientIdOf(CollapseControlID) + "'].forEach(function(id,i,a){var c=document.getElementById(id);"
                + "if(c&&(i==0||a[0]!=a[1]))c.addEventListener('click',function(e){e.preventDefault();t.style.display=t.style.display=='none'?'':'none';});});";
        }
    }

    [Flags]
    public enum FilterTypes { Custom = 1, Numbers = 2, UppercaseLetters = 4, LowercaseLetters = 8 }

    /// <summary>Lets only the characters of FilterType and ValidChars into the target box.</summary>
    public class FilteredTextBoxExtender : ExtenderBase
    {
        public FilterTypes FilterType { get; set; } = FilterTypes.Custom;
        public string ValidChars { get; set; }

        protected override string Script(string target)
        {
            string ok = ((FilterType & FilterTypes.Numbers) != 0 ? "0-9" : "") + ((FilterType & FilterTypes.UppercaseLetters) != 0 ? "A-Z" : "")
                + ((FilterType & FilterTypes.LowercaseLetters) != 0 ? "a-z" : "")
                + System.Text.RegularExpressions.Regex.Escape(ValidChars ?? "").Replace("]", "\\]").Replace("'", "\\'");
            return "t.addEventListener('input',function(){t.value=t.value.replace(/[^" + ok + "]/g,'');});";
        }
    }
}
