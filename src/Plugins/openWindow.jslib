// WebGL plugin for Link and Link2: openWindow(url) opens the address in a new browser window.
mergeInto(LibraryManager.library, {
  openWindow: function (url) {
    window.open(UTF8ToString(url), "_blank");
  },
});
