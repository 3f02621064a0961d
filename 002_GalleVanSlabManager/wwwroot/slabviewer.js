// SlabViewer: the full-size image overlay of SlabImageViewer, on OpenSeadragon (lib/openseadragon).
window.SlabViewer = {
    viewer: null,
    dotNetRef: null,

    init(elementId, dotNetRef) {
        this.dotNetRef = dotNetRef;
        this.viewer = OpenSeadragon({
            id: elementId,
            zoomInButton: 'osd-zoom-in',
            zoomOutButton: 'osd-zoom-out',
            homeButton: 'osd-home',
            fullPageButton: 'osd-fullpage'
        });
        this.viewer.addHandler('full-page', e => dotNetRef.invokeMethodAsync('OnFullPageChanged', e.fullPage));
        return true;
    },

    openImage(url) {
        this.viewer.open({ type: 'image', url });
        return true;
    },

    // Tiles of the slab's JP2 pyramid (api/slabs/{id}/images/jp2/info and .../tiles/{level}/{col}/{row}, level 0
    // the full size); the plain image when the pyramid can't be had.
    async openJp2(slabId, url) {
        const base = `api/slabs/${slabId}/images/jp2`;
        try {
            const response = await fetch(`${base}/info`);
            if (!response.ok) throw new Error(response.statusText);
            const info = await response.json();
            const full = info.levels[0];
            const maxLevel = Math.ceil(Math.log2(Math.max(full.width, full.height)));
            this.viewer.open({
                width: full.width, height: full.height, tileSize: info.tileSize, tileOverlap: 0,
                minLevel: maxLevel - info.levels.length + 1, maxLevel,
                getTileUrl: (level, col, row) => `${base}/tiles/${maxLevel - level}/${col}/${row}`
            });
        } catch {
            this.viewer.open({ type: 'image', url });
        }
        return true;
    },

    destroy() {
        this.viewer?.destroy();
        this.viewer = null;
    },

    // The overlay's close button: leaves full page, then lets the component close the overlay.
    requestClose() {
        if (this.viewer?.isFullPage()) this.viewer.setFullPage(false);
        this.dotNetRef?.invokeMethodAsync('CloseViewerFromJs');
    }
};

// Picker mode: hands the chosen slab ids (a JSON array of GUID strings) to the desktop web view or page that
// embeds this one.
window.postPickerSelection = json =>
    window.chrome?.webview ? window.chrome.webview.postMessage(json) : window.parent.postMessage(json, '*');
