// Stand-in for AjaxPro's AjaxMethodAttribute: a marker on BLL methods; nothing here reads it.
using System;

namespace AjaxPro
{
    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
    }
}
