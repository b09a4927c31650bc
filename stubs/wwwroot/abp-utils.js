// Stand-in for the page utilities script: the two functions IAbpUtilsService calls.
window.abpUtils = {
    addClassToTag: (tagName, className) => document.getElementsByTagName(tagName)[0]?.classList.add(className),
    replaceLinkHrefById: (linkId, hrefValue) => document.getElementById(linkId)?.setAttribute("href", hrefValue)
};
