// Stand-in for the MAUI host's patch script, which the bundle loads first: a browser needs no patch.
