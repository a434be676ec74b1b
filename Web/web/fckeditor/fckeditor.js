// Stand-in for FCKeditor's fckeditor.js: the HTML editor is not available here, so Create()
// writes a plain textarea with the instance's name, which the form posts as it would the editor.
function FCKeditor(instanceName, width, height, toolbarSet, value) {
    this.InstanceName = instanceName;
    this.Width = width || '100%';
    this.Height = height || 200;
    this.ToolbarSet = toolbarSet || 'Default';
    this.Value = value || '';
    this.BasePath = '/fckeditor/';
}
FCKeditor.prototype.Create = function () {
    document.write('<textarea name="' + this.InstanceName + '" id="' + this.InstanceName + '" style="width:' + this.Width
        + (String(this.Width).indexOf('%') < 0 ? 'px' : '') + ';height:' + this.Height + 'px">'
        + String(this.Value).replace(/&/g, '&amp;').replace(/</g, '&lt;') + '</textarea>');
};
