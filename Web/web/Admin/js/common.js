// Scales an image down to fit w x h, keeping its proportions (the onload handler of the admin's picture views).
function DrawImage(img, w, h) {
    var image = new Image();
    image.src = img.src;
    if (image.width > 0 && image.height > 0) {
        var ratio = Math.min(w / image.width, h / image.height, 1);
        img.width = image.width * ratio;
        img.height = image.height * ratio;
    }
}
