// Counts one more view of a record and shows its count.
function showClick(modeid, type, remark) {
    var xhr = new XMLHttpRequest();
    xhr.open("GET", "/include/upclick.aspx?modeid=" + modeid + "&type=" + type + "&remark=", false);
    xhr.send(null);
    xhr.open("GET", "/include/click.aspx?itemtype=" + type + "&remark=" + remark, false);
    xhr.send(null);
    document.getElementById("clicknum").innerHTML = xhr.responseText;
}
